/*
 * Names five data access kinds: read, write, send, two receive styles.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
  public enum DataAccessKind
  {
    Read,
    Write,
    DataSendPoint,
    DataReceivePointByValue,
    DataReceivePointByArgument
  }
}
