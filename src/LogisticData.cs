/*
 * Declares, nested in LogisticData, the states a logistics task can hold.
 */
namespace SpaceCraft
{
    public class LogisticData
    {
        public enum TaskState
        {
            NotAttributed,
            ToSupply,
            ToDemand,
            Loading,
            Unloading,
            Done
        }
    }
}
