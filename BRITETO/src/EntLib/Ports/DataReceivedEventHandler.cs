/*
 * Signature for data-received notifications; it carries only the event arguments, with no sender.
 */
namespace BRITETO.EntLib.Ports
{
    public delegate void DataReceivedEventHandler(DataReceivedEventArgs e);
}
