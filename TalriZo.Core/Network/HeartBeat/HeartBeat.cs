/*
 * Defines the heartbeat message as a Protocol Buffers message with an int64 ElapsedTime (field 1)
 * and a DataType enum Type (field 2). HeartBeatReflection builds the file descriptor once, in its
 * static constructor, and HeartBeatData.Descriptor reads the first message type from it. Fields
 * equal to their defaults (0 and Pulse) are neither written nor counted in the size, so an
 * all-default message encodes to zero bytes. Parsing zero bytes gives back ElapsedTime 0 and Type
 * Pulse. Equals, GetHashCode, CalculateSize, WriteTo and both MergeFrom overloads all apply the
 * same default rule, and they must stay consistent with each other.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace TalriZo.Network.HeartBeat
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class HeartBeatReflection
    {
        private static pbr::FileDescriptor descriptor;
        
        public static pbr::FileDescriptor Descriptor {
            get {
                return descriptor;
            }
        }
        
        /// <summary>
        /// The base64 chunks are joined, decoded and parsed together with a CLR type map that binds
        /// HeartBeatData, its parser, its property names and its nested enum. No dependency
        /// descriptors are passed.
        /// </summary>
        static HeartBeatReflection()
        {
            string[] descriptorData = new string[] {
                    "Cg9IZWFydEJlYXQucHJvdG8SDGF1ZGlvY29ubmVjdCKXAQoNSGVhcnRCZWF0",
                    "RGF0YRIUCgxlbGFwc2VkX3RpbWUYASABKAMSMgoEdHlwZRgCIAEoDjIkLmF1",
                    "ZGlvY29ubmVjdC5IZWFydEJlYXREYXRhLkRhdGFUeXBlIjwKCERhdGFUeXBl",
                    "EgkKBVB1bHNlEAASDwoLU3RvcFJlcXVlc3QQARIUChBSZWNvbm5lY3RSZXF1",
                    "ZXN0EAJCWwooY29tLmF6ZWZzdy5hdWRpb2Nvbm5lY3QubmV0d29yay5oZWFy",
                    "YmVhdEIJVHlwZVByb3RvUAGgAQGqAh5BdWRpb0Nvbm5lY3QuTmV0d29yay5I",
                    "ZWFydEJlYXRiBnByb3RvMw=="};
            descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(descriptorData)),
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
                        new pbr::GeneratedClrTypeInfo(typeof(global::TalriZo.Network.HeartBeat.HeartBeatData), global::TalriZo.Network.HeartBeat.HeartBeatData.Parser, new[]{ "ElapsedTime", "Type" }, null, new[]{ typeof(global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType) }, null)
                    }));
        }
    }
    #region Messages
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class HeartBeatData : pb::IMessage<HeartBeatData>
    {
        /// <summary>
        /// The factory lambda gives each parse a fresh HeartBeatData, which MergeFrom then fills.
        /// </summary>
        private static readonly pb::MessageParser<HeartBeatData> _parser = new pb::MessageParser<HeartBeatData>(() => new HeartBeatData());
        public static pb::MessageParser<HeartBeatData> Parser { get { return _parser; } }
        
        public static pbr::MessageDescriptor Descriptor {
            get { return global::TalriZo.Network.HeartBeat.HeartBeatReflection.Descriptor.MessageTypes[0]; }
        }
        
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }
        
        public HeartBeatData()
        {
        }
        
        /// <summary>
        /// Both fields are value types, so the copy shares no state with other.
        /// </summary>
        public HeartBeatData(HeartBeatData other) : this()
        {
            elapsedTime_ = other.elapsedTime_;
            type_ = other.type_;
        }
        
        public HeartBeatData Clone()
        {
            return new HeartBeatData(this);
        }
        
        /// <summary>
        /// The wire tag is the field number shifted left by three, OR'd with the varint wire type
        /// 0: (1 &lt;&lt; 3) | 0 = 8, which is the tag used in WriteTo and MergeFrom.
        /// </summary>
        public const int ElapsedTimeFieldNumber = 1;
        private long elapsedTime_;
        
        public long ElapsedTime {
            get {
                return elapsedTime_;
            }
            set {
                elapsedTime_ = value;
            }
        }
        
        /// <summary>
        /// The same rule gives (2 &lt;&lt; 3) | 0 = 16 for this field.
        /// </summary>
        public const int TypeFieldNumber = 2;
        private global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType type_ = global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType.Pulse;
        
        public global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType Type {
            get {
                return type_;
            }
            set {
                type_ = value;
            }
        }
        
        public override bool Equals(object other) {
            return Equals(other as HeartBeatData);
        }
        
        public bool Equals(HeartBeatData other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (ElapsedTime != other.ElapsedTime) return false;
            if (Type != other.Type) return false;
            return true;
        }
        
        /// <summary>
        /// The hash starts at 1 and XORs in only fields that differ from their defaults, so equal
        /// messages hash alike and an all-default message hashes to 1.
        /// </summary>
        public override int GetHashCode() {
            int hash = 1;
            if (ElapsedTime != 0L) hash ^= ElapsedTime.GetHashCode();
            if (Type != global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType.Pulse) hash ^= Type.GetHashCode();
            return hash;
        }
        
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }
        
        /// <summary>
        /// Each field is written as its tag byte followed by a varint. For example, ElapsedTime 300
        /// with Type StopRequest writes 8, 0xAC, 0x02, 16, 1.
        /// </summary>
        public void WriteTo(pb::CodedOutputStream output) {
            if (ElapsedTime != 0L) {
                output.WriteRawTag(8);
                output.WriteInt64(ElapsedTime);
            }
            if (Type != global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType.Pulse) {
                output.WriteRawTag(16);
                output.WriteEnum((int) Type);
            }
        }
        
        /// <summary>
        /// Must mirror WriteTo byte for byte: one tag byte plus the varint length for each
        /// non-default field. The example above gives 1 + 2 + 1 + 1 = 5 bytes. A negative
        /// ElapsedTime takes 10 varint bytes.
        /// </summary>
        public int CalculateSize() {
            int size = 0;
            if (ElapsedTime != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(ElapsedTime);
            }
            if (Type != global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType.Pulse) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
            }
            return size;
        }
        
        /// <summary>
        /// Only non-default values are copied, so a merge can never reset a field back to 0 or
        /// Pulse; a null argument leaves this message unchanged.
        /// </summary>
        public void MergeFrom(HeartBeatData other) {
            if (other == null) {
                return;
            }
            if (other.ElapsedTime != 0L) {
                ElapsedTime = other.ElapsedTime;
            }
            if (other.Type != global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType.Pulse) {
                Type = other.Type;
            }
        }
        
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop. Unrecognised tags are
            // skipped, so input carrying extra fields still parses.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        input.SkipLastField();
                        break;
                    case 8: {
                        ElapsedTime = input.ReadInt64();
                        break;
                    }
                    case 16: {
                        // The number is cast without a range check, so a value outside the enum is
                        // kept as an undefined DataType; HeartBeatListener maps it to Alive.
                        type_ = (global::TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType) input.ReadEnum();
                        break;
                    }
                }
            }
        }
        
        #region Nested types
        /// <summary>Nested types declared in the message scope.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            /// <summary>
            /// Pulse is 0, which makes it the default value that is never written on the wire.
            /// </summary>
            public enum DataType {
                [pbr::OriginalName("Pulse")] Pulse = 0,
                [pbr::OriginalName("StopRequest")] StopRequest = 1,
                /// <summary>
                /// Request to reconnect without removing from the paired devices
                /// </summary>
                [pbr::OriginalName("ReconnectRequest")] ReconnectRequest = 2,
            }
            
        }
        #endregion
        
    }
    
    #endregion
    
}
