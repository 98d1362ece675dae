namespace norlevio
{
    /// <summary>
    /// The stored configuration of the outdoor station, as the device keeps it in config.xml. Times
    /// are in milliseconds, except DoorOpenTime; a RadarLevel of 0 means the radar is off.
    /// </summary>
    public class ComfortOutdoorConfig
    {
        public bool DetectMotion { get; set; }
        public int MotionThreshold { get; set; }
        public int PixelThreshold { get; set; }
        public bool RandomizeKeys { get; set; }
        public string MasterKey { get; set; }
        public int ShowTimeInvalidCode { get; set; }
        public int ShowTimeDoorOpen { get; set; }
        public int ShowTimeCall { get; set; }
        public int ShowTimeNoCall { get; set; }
        public int ShowTimeStartCall { get; set; }
        public int PadTimeOut { get; set; }
        public bool SizeButtons { get; set; }
        public int InputTimeout { get; set; }
        public string Language { get; set; }
        public int SoundLevel { get; set; }
        public int DoorOpenTime { get; set; }
        public int ShowTimeInUse { get; set; }
        public bool ShowWelcomeScreen { get; set; }
        public int RadarLevel { get; set; }
        public string SpecialCode { get; set; }
        public string SpecialCodeFunction { get; set; }
        public bool ShowLastCalled { get; set; }
        public int ShowTimeLastCalled { get; set; }
    }
}
