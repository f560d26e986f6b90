/*
 * Holds one configuration entry as a settable string name and string value.
 */
namespace Torritix.ServiceOS
{
    public class ConfigInfo
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
