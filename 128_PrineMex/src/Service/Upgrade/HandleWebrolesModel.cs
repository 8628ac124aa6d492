/*
 * Bundles what a web role upgrade step needs: a database connection, a table of web roles, a list
 * of web user names, and fourteen int arrays. The arrays are the agent roles plus the thirteen
 * action groups also found in AddPermissionsModel. The class only stores references: nothing here
 * opens, closes or disposes the connection or the table, and every member is null until assigned.
 */
using System.Collections.Generic;
using System.Data;

namespace Service.Upgrade
{
    public class HandleWebrolesModel
    {
        /// <summary>
        /// The connection is held exactly as given, so whoever creates it stays responsible for its
        /// state and its disposal.
        /// </summary>
        private IDbConnection upgradeSqlConnection;
        /// <summary>
        /// This field is exposed through the Webroles property, whose spelling differs from the
        /// field name.
        /// </summary>
        private DataTable webRoles;
        private List<string> webUsers;
        /// <summary>
        /// AgentRoles is the only array here with no counterpart in AddPermissionsModel.
        /// </summary>
        private int[] agentRoles;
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
        private int[] globalTabs;

        public IDbConnection UpgradeSqlConnection
        {
            get => this.upgradeSqlConnection;
            set => this.upgradeSqlConnection = value;
        }

        public DataTable Webroles
        {
            get => this.webRoles;
            set => this.webRoles = value;
        }

        public List<string> WebUsers
        {
            get => this.webUsers;
            set => this.webUsers = value;
        }

        public int[] AgentRoles
        {
            get => this.agentRoles;
            set => this.agentRoles = value;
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
