/*
 * Checks that SnapshotEventWrapper turns a SnapshotEvent's numeric Type and ProtectionStatus into
 * display labels, one code at a time.
 */
using Torritix.ServiceOS;
using Xunit;

namespace Torritix.ServiceOS.Tests
{
    public class SnapshotEventWrapperTests
    {
        [Fact]
        public void EventTypeAndProtectionStatus_MapToLabels_AndUnknownCodesToEmpty()
        {
            // The array index is the type code: 0 gives an empty label, and 1 through 4 give the
            // named kinds.
            string[] eventTypes = { "", "Windows Update", "Installation", "Product Update", "Uninstallation" };
            for (int type = 0; type < eventTypes.Length; type++)
            {
                Assert.Equal(eventTypes[type], new SnapshotEventWrapper(new SnapshotEvent { Type = type }).EventType);
            }

            // Codes 0 through 3 have labels; code 4 lies outside them and yields an empty string.
            string[] protectionLevels = { "Not protected", "Partially protected", "Fully protected", "Unknown", "" };
            for (int status = 0; status < protectionLevels.Length; status++)
            {
                Assert.Equal(protectionLevels[status], new SnapshotEventWrapper(new SnapshotEvent { ProtectionStatus = status }).ProtectionLevel);
            }
        }
    }
}
