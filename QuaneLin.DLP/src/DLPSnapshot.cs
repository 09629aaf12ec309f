/*
 * Holds one saved set of a session's messages with its time, reason and description, and builds
 * display text from it: the application name from the first message's tag, a reason label and a
 * relative date.
 */
using System;
using System.Collections.Generic;
using QuaneLin.DLPClasses;

namespace QuaneLin.DLP
{
    public class DLPSnapshot
    {
        public DateTime        DateTime    { get; set; }
        public int             Reason      { get; set; }
        public string          Description { get; set; }
        public List<DLPMessage> Messages   { get; set; }
        public Guid            SessionId   { get; set; }

        public string           ApplicationName { 
            // Gives an empty string when the snapshot has no messages.
            get { return (Messages.Count > 0 ? Messages[0].Tag : string.Empty); }
        }

        public string ReasonText { get { return (Reason == Constants.SnapshotReason.ByError ? Properties.Resources.ERROR_DETECTED : Properties.Resources.USER_TRIGGERED); } }
        /// <summary>
        /// A snapshot taken yesterday shows the one-day-ago text, then HH:mm:ss, then the weekday
        /// and dd/MM/yy date in parentheses.
        /// </summary>
        public string DateTimeText { get { return (string.Format("{0} {1} ({2})", GetDaysAgoText(this.DateTime), this.DateTime.ToString("HH:mm:ss"), this.DateTime.ToString("ddd dd/MM/yy"))); } }
        public string LastSentLogFilePath { get; set; }

        private string GetDaysAgoText(DateTime dateTime) {
            // Counts calendar days, not 24-hour spans: 23:59 yesterday to 00:01 today counts as 1.
            var days = (DateTime.Now.Date - dateTime.Date).Days;
            if(days == 0)
                return Properties.Resources.TODAY;
            if(days == 1)
                return Properties.Resources._1_DAYS_AGO;
            return string.Format(Properties.Resources._X_DAYS_AGO, days);
        }

        /// <summary>
        /// Messages are compared in order, one by one; SessionId and LastSentLogFilePath are not
        /// compared.
        /// </summary>
        public bool Equals(DLPSnapshot s) {
            if(this.DateTime != s.DateTime)
                return false;
            if(this.Reason != s.Reason)
                return false;
            if(this.Description != s.Description)
                return false;
            if((this.Messages == null && s.Messages != null) ||
                (this.Messages != null && s.Messages == null))
                return false;
            if(this.Messages != null && s.Messages != null) {
                if(this.Messages.Count != s.Messages.Count)
                    return false;
                for(int i = 0; i < this.Messages.Count; i++) {
                    if(!this.Messages[i].Equals(s.Messages[i]))
                        return false;
                }        
            }            
            return true;
        }
    }
}
