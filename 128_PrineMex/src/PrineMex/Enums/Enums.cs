/*
 * Numeric codes for change actions, agent clients, event log fields, comparison operators and
 * asset states.
 */
namespace PrineMex.Enums {
    public enum Action {
        Added = 1,
        Deleted = 2,
        Changed = 3,
    }

    public enum Agent {
        /// <summary>
        /// The Description text holds the human-readable client name for each member.
        /// </summary>
        [System.ComponentModel.Description("lsPush client")]
        LsPush = 1,
        [System.ComponentModel.Description("LsAgent windows client")]
        LsAgent = 2,
    }

    public enum CompareEnum {
        Computername = 1,
        EventID = 2,
        Eventtype = 3,
        Logfile = 4,
        Source = 5,
        User = 6,
        Domain = 7,
        Message = 8,
    }

    public enum Operator {
        Equal = 1,
        NotEqual = 2,
        Like = 3,
        NotLike = 4,
    }

    public enum State {
        Active = 1,
        NonActive = 2,
        Sold = 3,
        Stolen = 4,
        Broken = 5,
        DontShow = 6,
        Spare = 7,
        InRepair = 8,
        Stock = 9,
        /// <summary>
        /// Disposed and Retired take negative values, separate from the positive range 1 to 9 used
        /// by the other states.
        /// </summary>
        Disposed = -1,
        Retired = -2,
    }
}
