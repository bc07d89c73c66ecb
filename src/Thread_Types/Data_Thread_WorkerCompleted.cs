namespace Thread_Types
{
    /// <summary>
    /// Результат работы потока: событие завершения и данные пользователя (например код ошибки)
    /// </summary>
    public class Data_Thread_WorkerCompleted
    {
        public ThreadEvent Event;
        public object User_Data;

        public Data_Thread_WorkerCompleted(ThreadEvent _Event, object _User_Data)
        {
            Event = _Event;
            User_Data = _User_Data;
        }
    }
}
