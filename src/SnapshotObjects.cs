using System.Collections.Generic;
using System;

namespace Torritix.ServiceOS
{
    #region InstantRestore methods return types

    /// <summary>
    /// Class of the snapshot object containing more details regarding the snapshot data.
    /// </summary>
    public class Snapshot
    {
        /// <summary>
        /// ctor
        /// </summary>
        public Snapshot()
        {
            // Events starts as an empty list rather than null, so callers can enumerate or add to
            // it without a null check.
            this.Events = new List<SnapshotEvent>();
        }

        /// <summary>
        /// Gets or sets the unique reference ID for the snapshot.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the creation time for the snapshot.
        /// </summary>
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Gets or sets the type of the snapshot. 
        ///         0: snapshot with POST 
        ///         1: snapshot after update 
        ///         2: snapshot before reset
        ///         3: mobile protection check in
        ///         4: mobile protection OTP used
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the description of the snapshot.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the captured info during snapshot timing.
        /// </summary>
        public string Attribute { get; set; }

        /// <summary>
        /// Gets or sets the list of events recorded for the snapshot.
        /// </summary>
        public List<SnapshotEvent> Events { get; set; }
    }

    /// <summary>
    /// Represented an event associated with a snapshot and is used to track changes between snapshots.
    /// </summary>
    public class SnapshotEvent
    {
        /// <summary>
        /// Gets or sets the unique reference ID for the snapshot event.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the snapshot event type. Valid values are:
        ///         1: Windows Update
        ///         2: Install
        ///         3: Product Update
        ///         4: Uninstall
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets create time for the snapshot event.
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the version of the event.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the description of the snapshot event.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the protection status of the snapshot event. Valid values are:
        ///         0 : Not protected
        ///         1 : Partially protected
        ///         2 : Fully protected
        ///         3 : Unknow
        /// </summary>
        public int ProtectionStatus { get; set; }
    }

    /// <summary>
    ///  Defines the wrapper of an event associated with a snapshot that is used to track changes between snapshots.
    /// </summary>
    public class SnapshotEventWrapper
    {
        /// <summary>
        /// Gets or sets the unique reference ID for the snapshot event.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets the snapshot event type. Valid values are:
        ///         1: Windows Update
        ///         2: Install
        ///         3: Product Update
        ///         4: Uninstall
        /// </summary>
        public string EventType { get; private set; }

        /// <summary>
        /// Gets or sets create time for the snapshot event.
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the version of the event.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the description of the snapshot event.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the protection status or level of the snapshot event.
        ///         Not protected
        ///         Partially protected 
        ///         Fully protected 
        ///         Unknown
        /// </summary>
        public string ProtectionLevel { get; private set; }

        /// <summary>
        /// Initializes a new instance of the class <see cref="SnapshotEventWrapper"/> to wrap a
        /// an event associated with a snapshot that is used to track changes between snapshots.
        /// </summary>
        /// <param name="snapshotEvent">The snapshot event.</param>
        public SnapshotEventWrapper(SnapshotEvent snapshotEvent)
        {
            // The wrapper copies every field and turns the two numeric codes into display strings.
            // A null event throws here, since nothing checks for it.
            ID = snapshotEvent.ID;
            EventType = this.convertEventType(snapshotEvent.Type);
            CreationTime = snapshotEvent.CreationTime;
            Version = snapshotEvent.Version;
            Description = snapshotEvent.Description;
            ProtectionLevel = this.convertProtectionLevel(snapshotEvent.ProtectionStatus);
        }

        /// <summary>
        /// Convert the numeric event's type to its market name representation.
        /// </summary>
        /// <param name="typeValue">The numeric value of the event's type.</param>
        /// <returns>Returns the market friendly name of the event's type.</returns>
        private String convertEventType(int typeValue)
        {
            // The starting value is always overwritten, because every branch of the switch assigns
            // evType.
            String evType = String.Empty;

            // An unknown code gives an empty string rather than an exception, so an empty
            // EventType means the service sent a code outside 1 to 4. Zero counts as unknown here
            // too.
            switch (typeValue)
            {
                case 1:
                    evType = "Windows Update";
                    break;
                case 2:
                    // The label is "Installation", not the "Install" listed in the property
                    // documentation. Anything that matches on the string must use this exact text.
                    evType = "Installation";
                    break;

                case 3:
                    evType = "Product Update";
                    break;

                case 4:
                    // Likewise, the label is "Uninstallation", not "Uninstall".
                    evType = "Uninstallation";
                    break;

                default:
                    evType = String.Empty;
                    break;
            }

            return evType;
        }

        /// <summary>
        /// Converts the numeric event's protection level to its market name representation.
        /// </summary>
        /// <param name="protectionLevel">The numeric value of the event's protection level.</param>
        /// <returns>Returns the market friendly name of the event's protection level.</returns>
        private String convertProtectionLevel(int protectionLevel)
        {
            // The starting value is always overwritten by the switch.
            String proLevel = String.Empty;

            // Codes 0 to 3 map to labels, and anything else, including negative values, gives an
            // empty string.
            switch (protectionLevel)
            {
                case 0:
                    proLevel = "Not protected";
                    break;

                case 1:
                    proLevel = "Partially protected";
                    break;

                case 2:
                    proLevel = "Fully protected";
                    break;

                // Code 3 has its own "Unknown" label, which is not the same as the empty string
                // returned for codes outside the range. A caller can tell a status the service
                // reports as unknown from a code this mapping does not recognize.
                case 3:
                    proLevel = "Unknown";
                    break;

                default:
                    proLevel = String.Empty;
                    break;
            }

            return proLevel;
        }
    }

    /// <summary>
    /// Represents the result generated when the application of a snapshot.
    /// </summary>
    public class ApplySnapshotResult
    {
        /// <summary>
        /// Gets or sets the result status of the snapshot application.
        /// Valid values  are:
        ///         "Success"
        ///         "Failure"
        ///         "Incomplete"
        ///         "Not Attempted"
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the snapshot was applied.
        /// </summary>
        public DateTime AppliedTime { get; set; }

        /// <summary>
        /// Gets or sets the snapshot that was applied.
        /// This property is only available if the Result property is not set to "Not Attempted".
        /// </summary>
        public Snapshot AppliedSnapshot { get; set; }

        /// <summary>
        /// Gets or sets the events that was rolled back on system drive as part of the snapshot application.
        /// This property is only available if the Result property is set either to "Success" OR to "Incomplete".
        /// </summary>
        public List<SnapshotEvent> RolledBackEvents { get; set; }
    }

    /// <summary>
    /// Snapshot creation feature result returning from WCF call SnapshotCreationFeatureStatus
    /// </summary>
    public class SnapshotCreationStatusResult
    {
        /// <summary>
        /// Gets or sets the details of the status status error code returning from WCF call. 
        /// </summary>
        public SnapshotCreationStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the details of the snapshot creation feature status returning from WCF call.
        /// </summary>
        public string Details { get; set; }
    }
    #endregion
}
