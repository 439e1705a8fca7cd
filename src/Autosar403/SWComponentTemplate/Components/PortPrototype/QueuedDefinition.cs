namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype
{
  /// <summary>
  /// Identifies queued definition types.
  /// </summary>
  public enum QueuedDefinition
  {
    /// <summary>
    /// Values are implicit: Queued is 0, NonQueued is 1.
    /// </summary>
    Queued,
    NonQueued
  }
}
