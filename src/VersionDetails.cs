namespace OBDANEX
{
    // One row of the version grid: what is in the database now and what the G-DATA file brings
    public class VersionDetails
    {
        public VersionDetails(string Caption, string Oldinfo, string NewInfo)
        {
            this.Caption = Caption;
            this.Oldinfo = Oldinfo;
            this.NewInfo = NewInfo;
        }

        public string Caption { get; set; }
        public string Oldinfo { get; set; }
        public string NewInfo { get; set; }
    }
}
