/*
 * Events a worker thread can report: started, completed, error or abort.
 */
namespace Thread_Types
{
    public enum ThreadEvent
    {
        ThEvt_Completed,
        ThEvt_Error,
        ThEvt_Abort,
        ThEvt_Started,
    }
}
