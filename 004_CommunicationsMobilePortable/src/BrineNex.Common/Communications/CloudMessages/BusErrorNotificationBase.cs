/*
 * Adds to a cloud message the fault fields of a bus error. These are the same as in BusErrorDTO,
 * without its Priority and IsBlocking.
 */
namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// An error the plant's bus reported.
    /// </summary>
    public abstract class BusErrorNotificationBase : CloudMessage
    {
        public int FaultIndex { get; set; }

        public int Multiplicity { get; set; }

        public string FaultCode { get; set; }

        public string ErrorDescription { get; set; }

        public bool IsResettable { get; set; }
    }
}
