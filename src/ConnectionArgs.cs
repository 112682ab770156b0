/*
 * Handshake payload carrying a version byte, a name string and a character number as named fields
 * of the base configuration.
 */
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage.Interpreters;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class ConnectionArgs : Utilities.NetMessage.TypeConfiguration
    {
        /// <summary>
        /// The property is named ServerVersion, but it reads and writes the field registered as
        /// "Version", so serialized data uses that key.
        /// </summary>
        public byte ServerVersion
        {
            get { return Get<NByte>("Version").value; }
            set { Get<NByte>("Version").value = value; }
        }
        public string Name
        {
            get { return Get<NString>("Name").value; }
            set { Get<NString>("Name").value = value; }
        }
        public ushort Character
        {
            get { return Get<NUShort>("Character").value; }
            set { Get<NUShort>("Character").value = value; }
        }

        public ConnectionArgs()
        {
            // Every field is created with a default value and none is pooled, so this type
            // overrides no pool hooks.
            Add("Version", new NByte());
            Add("Name", new NString());
            Add("Character", new NUShort());
        }
    }
}
