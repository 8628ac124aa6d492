using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common
{
    public interface IUpdateTriggerStateManager
    {
        /// <summary>
        /// Used in pre-update scenario's to indicate an update is required.
        /// </summary>
        /// <returns>The result of the requesting the update</returns>
        Result SetUpdateRequired();

        /// <summary>
        /// Used to determine if an update is required, after the pre-update actions are done
        /// Will return true when an update request is pending - in this case the flag is removed and afterwards subsequent calls to the method return false.
        /// </summary>
        /// <returns>True when an update is required, else false</returns>
        bool GetUpdateRequired();

        /// <summary>
        /// Removes the update trigger flag if present, otherwise does nothing.
        /// </summary>
        void RemoveUpdateFlagFile();
    }
}
