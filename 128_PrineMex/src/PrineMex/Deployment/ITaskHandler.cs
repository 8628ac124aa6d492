/*
 * Contract for handing Task objects to a handler through AddTask.
 */
namespace PrineMex.Deployment {
    public interface ITaskHandler {
        void AddTask(System.Threading.Tasks.Task t);
    }
}
