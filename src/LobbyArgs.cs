using TorlaNex.Utilities.NetMessage.Interpreters;
using System;

namespace TorlaNex.Networking.Messages.GoBoom
{
    public class LobbyArgs : Utilities.NetMessage.TypeConfiguration
    {
        /// <summary>
        /// The probable time that the lobby parameters will no longer accept new users.
        /// </summary>
        public DateTime CloseDate {
            // Stored as the DateTime.ToBinary long so the Kind survives the round trip through
            // NLong.
            get { return DateTime.FromBinary(Get<NLong>("Date").value); }
            set { Get<NLong>("Date").value = value.ToBinary(); } }

        /// <summary>
        /// A single long field named "Date" carries the whole lobby close time.
        /// </summary>
        public LobbyArgs()
        {
            Add("Date", new NLong());
        }
    }
}
