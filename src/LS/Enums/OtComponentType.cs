namespace LS.Enums
{
    /// <summary>The kind of an OT module (tblOTModule.ComponentType), numbered as the OT scanners report it.</summary>
    public enum OtComponentType
    {
        Unknown = 0, Controller = 1, PowerSupply = 2, Communications = 3, InputModule = 4, OutputModule = 5, Program = 6, ModuleCoupler = 7,
        Software = 8, Drive = 9, IndustrialSwitch = 10, IoModule = 11, RemoteIoModule = 12, HumanMachineInterface = 13, AnalogIoModule = 14,
        Generic = 15, LoopController = 16, MotionController = 17, PositionController = 18, Sensor = 19, RedundancyModule = 20, Gateway = 21,
        Energy = 22, Rack = 23, IndustrialThinClient = 24, IndustrialComputer = 25, CNC = 26, InterfaceModule = 27,
    }
}
