/*
 * Carries an id, a list of permission numbers and thirteen int arrays, one for each action group
 * named by its property. It is a plain data holder: no member validates or initialises anything,
 * so Permissions and every array stay null until a caller assigns them.
 */
using System.Collections.Generic;

namespace Service.Upgrade
{
    public class AddPermissionsModel
    {
        /// <summary>
        /// Id is 0 until it is set.
        /// </summary>
        private int id;
        /// <summary>
        /// Permissions is a growable list, while each action group is a fixed-size array whose
        /// length the caller decides.
        /// </summary>
        private List<int> permissions;
        private int[] viewBasicActions;
        private int[] viewAdvancedActions;
        private int[] rescanComputers;
        private int[] editData;
        private int[] editReports;
        private int[] addComments;
        private int[] addDocs;
        private int[] editConfiguration;
        private int[] editLicenses;
        private int[] wakeOnLan;
        private int[] executeDatabasescripts;
        private int[] deployment;
        /// <summary>
        /// The same thirteen action group names appear in HandleWebrolesModel, which adds a
        /// connection, web role data, web users and agent roles.
        /// </summary>
        private int[] globalTabs;

        public int Id
        {
            get => this.id;
            set => this.id = value;
        }

        public List<int> Permissions
        {
            get => this.permissions;
            set => this.permissions = value;
        }

        public int[] ViewBasicActions
        {
            get => this.viewBasicActions;
            set => this.viewBasicActions = value;
        }

        public int[] ViewAdvancedActions
        {
            get => this.viewAdvancedActions;
            set => this.viewAdvancedActions = value;
        }

        public int[] RescanComputers
        {
            get => this.rescanComputers;
            set => this.rescanComputers = value;
        }

        public int[] EditData
        {
            get => this.editData;
            set => this.editData = value;
        }

        public int[] EditReports
        {
            get => this.editReports;
            set => this.editReports = value;
        }

        public int[] AddComments
        {
            get => this.addComments;
            set => this.addComments = value;
        }

        public int[] AddDocs
        {
            get => this.addDocs;
            set => this.addDocs = value;
        }

        public int[] EditConfiguration
        {
            get => this.editConfiguration;
            set => this.editConfiguration = value;
        }

        public int[] EditLicenses
        {
            get => this.editLicenses;
            set => this.editLicenses = value;
        }

        public int[] WakeOnLan
        {
            get => this.wakeOnLan;
            set => this.wakeOnLan = value;
        }

        public int[] ExecuteDatabasescripts
        {
            get => this.executeDatabasescripts;
            set => this.executeDatabasescripts = value;
        }

        public int[] Deployment
        {
            get => this.deployment;
            set => this.deployment = value;
        }

        public int[] GlobalTabs
        {
            get => this.globalTabs;
            set => this.globalTabs = value;
        }
    }
}
