/*
 * Holds a license string and its time-to-live timestamp as plain settable properties; nothing here
 * checks the expiry.
 */
namespace Service.Config
{
    using System;

    public class DigitalLicense
    {
        private string license;
        private DateTime timeToLive;

        public string License
        {
            get => this.license;
            set => this.license = value;
        }

        public DateTime TimeToLive
        {
            get => this.timeToLive;
            set => this.timeToLive = value;
        }
    }
}
