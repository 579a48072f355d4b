/*
 * Defines four proto3-style protocol buffer messages, ServerConfig, ClientConfig, Features and
 * MultiPayLoadFeature, each able to write itself to a CodedOutputStream, parse or merge from a
 * CodedInputStream, compare by value and deep-clone. ClientConfig nests a Features message, which
 * nests a MultiPayLoadFeature, so writing, sizing, merging and cloning a ClientConfig recurse down
 * that chain. Each type finds its schema in ConfigReflection by a fixed index, so that class must
 * list the types in the same order. Fields holding their default (empty string, zero, false, null)
 * are never written by WriteTo and never copied by the message-to-message MergeFrom.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TalriZo.Network {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class ServerConfig : pb::IMessage<ServerConfig> {
    /// <summary>
    /// Shared parser whose factory yields an empty ServerConfig for each parse; ConfigReflection
    /// registers it, so reflection-based parsing goes through the same entry point.
    /// </summary>
    private static readonly pb::MessageParser<ServerConfig> _parser = new pb::MessageParser<ServerConfig>(() => new ServerConfig());
    public static pb::MessageParser<ServerConfig> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match ServerConfig's position in ConfigReflection's type list; reordering
      // that list without updating these indexes would attach the wrong schema to each type.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, and the setter rejects null, so the Length
    /// checks in WriteTo, CalculateSize and MergeFrom can never meet a null.
    /// </summary>
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so a caller clears the field by
        // assigning an empty string instead.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 2;
    private string version_ = "";
    public string Version {
      get { return version_; }
      set {
        version_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "operating_system" field.</summary>
    public const int OperatingSystemFieldNumber = 3;
    private string operatingSystem_ = "";
    public string OperatingSystem {
      get { return operatingSystem_; }
      set {
        operatingSystem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as ServerConfig);
    }

    /// <summary>
    /// Compares all three strings ordinally; a null argument is unequal, and the same reference
    /// returns true without comparing fields.
    /// </summary>
    public bool Equals(ServerConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (Version != other.Version) return false;
      if (OperatingSystem != other.OperatingSystem) return false;
      return true;
    }

    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-empty field, so value-equal messages, which
      // Equals accepts, always hash alike.
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Version.Length != 0) hash ^= Version.GetHashCode();
      if (OperatingSystem.Length != 0) hash ^= OperatingSystem.GetHashCode();
      return hash;
    }

    public override string ToString() {
      // Produces a JSON rendering of the current field values for display.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is (field number << 3) | wire type: 10 is field 1 length-delimited, 18 is
      // field 2, 26 is field 3. Empty strings are left out entirely.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (Version.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Version);
      }
      if (OperatingSystem.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(OperatingSystem);
      }
    }

    public int CalculateSize() {
      // Must mirror WriteTo exactly: one tag byte plus the string's length prefix and UTF-8 bytes.
      // Example: Name "abc" adds 1 + (1 + 3) = 5 bytes; a message with all fields empty has size
      // 0.
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Version.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Version);
      }
      if (OperatingSystem.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatingSystem);
      }
      return size;
    }

    public void MergeFrom(ServerConfig other) {
      // A null argument is ignored. Only non-empty strings from other overwrite this message, so
      // merging can never clear a field back to empty.
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Version.Length != 0) {
        Version = other.Version;
      }
      if (other.OperatingSystem.Length != 0) {
        OperatingSystem = other.OperatingSystem;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, ending the loop. Unknown tags are skipped through
      // SkipLastField rather than rejected, and a tag seen twice leaves the later value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 18: {
            Version = input.ReadString();
            break;
          }
          case 26: {
            OperatingSystem = input.ReadString();
            break;
          }
        }
      }
    }

    public ServerConfig Clone() {
      return new ServerConfig(this);
    }

    public ServerConfig() {
    }

    /// <summary>
    /// Copies the three backing strings directly; strings are immutable, so sharing them leaves the
    /// clone independent of the source.
    /// </summary>
    public ServerConfig(ServerConfig other) : this() {
      name_ = other.name_;
      version_ = other.version_;
      operatingSystem_ = other.operatingSystem_;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class ClientConfig : pb::IMessage<ClientConfig> {
    private static readonly pb::MessageParser<ClientConfig> _parser = new pb::MessageParser<ClientConfig>(() => new ClientConfig());
    public static pb::MessageParser<ClientConfig> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 1 pairs with ClientConfig's slot in ConfigReflection's type list.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[1]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "app_version" field.</summary>
    public const int AppVersionFieldNumber = 3;
    /// <summary>
    /// Field number 2 is not used by this message: AppVersion is field 3, so a tag 18 in the input
    /// falls to the default branch of MergeFrom and is skipped.
    /// </summary>
    private string appVersion_ = "";
    public string AppVersion {
      get { return appVersion_; }
      set {
        appVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "app_version_code" field.</summary>
    public const int AppVersionCodeFieldNumber = 4;
    /// <summary>
    /// Numeric fields default to 0, which also means unset: a zero is never written and never
    /// merged from another instance.
    /// </summary>
    private int appVersionCode_;
    public int AppVersionCode {
      get { return appVersionCode_; }
      set {
        appVersionCode_ = value;
      }
    }

    /// <summary>Field number for the "api_version" field.</summary>
    public const int ApiVersionFieldNumber = 5;
    private int apiVersion_;
    public int ApiVersion {
      get { return apiVersion_; }
      set {
        apiVersion_ = value;
      }
    }

    /// <summary>Field number for the "sample_rate" field.</summary>
    public const int SampleRateFieldNumber = 6;
    private int sampleRate_;
    public int SampleRate {
      get { return sampleRate_; }
      set {
        sampleRate_ = value;
      }
    }

    /// <summary>Field number for the "bits" field.</summary>
    public const int BitsFieldNumber = 7;
    private int bits_;
    public int Bits {
      get { return bits_; }
      set {
        bits_ = value;
      }
    }

    /// <summary>Field number for the "channels" field.</summary>
    public const int ChannelsFieldNumber = 8;
    private int channels_;
    public int Channels {
      get { return channels_; }
      set {
        channels_ = value;
      }
    }

    /// <summary>Field number for the "features" field.</summary>
    public const int FeaturesFieldNumber = 9;
    /// <summary>
    /// The only field with no non-null default; null means absent, and unlike the string setters
    /// this setter accepts null.
    /// </summary>
    private global::TalriZo.Network.Features features_;
    public global::TalriZo.Network.Features Features {
      get { return features_; }
      set {
        features_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as ClientConfig);
    }

    public bool Equals(ClientConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (AppVersion != other.AppVersion) return false;
      if (AppVersionCode != other.AppVersionCode) return false;
      if (ApiVersion != other.ApiVersion) return false;
      if (SampleRate != other.SampleRate) return false;
      if (Bits != other.Bits) return false;
      if (Channels != other.Channels) return false;
      // object.Equals treats two nulls as equal and null versus any instance as unequal, so an
      // absent Features differs from an empty one; otherwise Features.Equals compares by value.
      if (!object.Equals(Features, other.Features)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (AppVersion.Length != 0) hash ^= AppVersion.GetHashCode();
      if (AppVersionCode != 0) hash ^= AppVersionCode.GetHashCode();
      if (ApiVersion != 0) hash ^= ApiVersion.GetHashCode();
      if (SampleRate != 0) hash ^= SampleRate.GetHashCode();
      if (Bits != 0) hash ^= Bits.GetHashCode();
      if (Channels != 0) hash ^= Channels.GetHashCode();
      // Features contributes only when present, matching Equals, where null and non-null already
      // differ.
      if (features_ != null) hash ^= Features.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (AppVersion.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AppVersion);
      }
      // Tags 32 through 64 are fields 4 to 8 with varint wire type 0; tag 74 is field 9,
      // length-delimited, because the nested message is written with a size prefix.
      if (AppVersionCode != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(AppVersionCode);
      }
      if (ApiVersion != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ApiVersion);
      }
      if (SampleRate != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(SampleRate);
      }
      if (Bits != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Bits);
      }
      if (Channels != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(Channels);
      }
      // An empty but non-null Features is still written, as tag 74 followed by a zero length, so
      // its presence survives a round trip through MergeFrom.
      if (features_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Features);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (AppVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppVersion);
      }
      if (AppVersionCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AppVersionCode);
      }
      if (ApiVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ApiVersion);
      }
      // Varint size grows with magnitude: SampleRate 48000 takes 3 bytes, giving 1 + 3 = 4;
      // Channels 2 gives 1 + 1 = 2. A negative int32 is sign-extended and takes 10 bytes.
      if (SampleRate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SampleRate);
      }
      if (Bits != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Bits);
      }
      if (Channels != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Channels);
      }
      if (features_ != null) {
        // ComputeMessageSize includes the nested length prefix, so an empty Features still costs 1
        // + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Features);
      }
      return size;
    }

    public void MergeFrom(ClientConfig other) {
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.AppVersion.Length != 0) {
        AppVersion = other.AppVersion;
      }
      if (other.AppVersionCode != 0) {
        AppVersionCode = other.AppVersionCode;
      }
      if (other.ApiVersion != 0) {
        ApiVersion = other.ApiVersion;
      }
      if (other.SampleRate != 0) {
        SampleRate = other.SampleRate;
      }
      if (other.Bits != 0) {
        Bits = other.Bits;
      }
      if (other.Channels != 0) {
        Channels = other.Channels;
      }
      // The nested message is merged field by field instead of replaced: a missing local Features
      // is created empty first, then the other's non-default values are folded in, recursing into
      // MultiPayload.
      if (other.features_ != null) {
        if (features_ == null) {
          features_ = new global::TalriZo.Network.Features();
        }
        Features.MergeFrom(other.Features);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            AppVersion = input.ReadString();
            break;
          }
          case 32: {
            AppVersionCode = input.ReadInt32();
            break;
          }
          case 40: {
            ApiVersion = input.ReadInt32();
            break;
          }
          case 48: {
            SampleRate = input.ReadInt32();
            break;
          }
          case 56: {
            Bits = input.ReadInt32();
            break;
          }
          case 64: {
            Channels = input.ReadInt32();
            break;
          }
          case 74: {
            // A repeated tag 74 merges into the existing Features rather than replacing it, which
            // is the protobuf rule for embedded messages.
            if (features_ == null) {
              features_ = new global::TalriZo.Network.Features();
            }
            input.ReadMessage(features_);
            break;
          }
        }
      }
    }

    public ClientConfig Clone() {
      return new ClientConfig(this);
    }

    public ClientConfig() {
    }

    public ClientConfig(ClientConfig other) : this() {
      name_ = other.name_;
      appVersion_ = other.appVersion_;
      appVersionCode_ = other.appVersionCode_;
      apiVersion_ = other.apiVersion_;
      sampleRate_ = other.sampleRate_;
      bits_ = other.bits_;
      channels_ = other.channels_;
      // Features is deep-cloned so edits to the copy's nested messages do not reach the source;
      // every other field is an immutable string or a value type.
      features_ = other.Features != null ? other.features_.Clone() : null;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class Features : pb::IMessage<Features> {
    private static readonly pb::MessageParser<Features> _parser = new pb::MessageParser<Features>(() => new Features());
    public static pb::MessageParser<Features> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 2 pairs with Features in ConfigReflection's type list.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[2]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "multi_payload" field.</summary>
    public const int MultiPayloadFieldNumber = 1;
    /// <summary>
    /// Null means the feature block is absent; the setter accepts null.
    /// </summary>
    private global::TalriZo.Network.MultiPayLoadFeature multiPayload_;
    public global::TalriZo.Network.MultiPayLoadFeature MultiPayload {
      get { return multiPayload_; }
      set {
        multiPayload_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Features);
    }

    public bool Equals(Features other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(MultiPayload, other.MultiPayload)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (multiPayload_ != null) hash ^= MultiPayload.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 here is field 1, length-delimited, holding the nested MultiPayLoadFeature after its
      // size prefix.
      if (multiPayload_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(MultiPayload);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (multiPayload_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MultiPayload);
      }
      return size;
    }

    public void MergeFrom(Features other) {
      if (other == null) {
        return;
      }
      if (other.multiPayload_ != null) {
        // Created on demand so incoming values merge into a fresh instance; existing local values
        // that other leaves at their defaults are kept.
        if (multiPayload_ == null) {
          multiPayload_ = new global::TalriZo.Network.MultiPayLoadFeature();
        }
        MultiPayload.MergeFrom(other.MultiPayload);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (multiPayload_ == null) {
              multiPayload_ = new global::TalriZo.Network.MultiPayLoadFeature();
            }
            input.ReadMessage(multiPayload_);
            break;
          }
        }
      }
    }

    public Features Clone() {
      return new Features(this);
    }

    public Features() {
    }

    public Features(Features other) : this() {
      // Deep copy through Clone, so the copy and the source never share a MultiPayLoadFeature
      // instance.
      MultiPayload = other.MultiPayload != null ? other.multiPayload_.Clone() : null;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class MultiPayLoadFeature : pb::IMessage<MultiPayLoadFeature> {
    private static readonly pb::MessageParser<MultiPayLoadFeature> _parser = new pb::MessageParser<MultiPayLoadFeature>(() => new MultiPayLoadFeature());
    public static pb::MessageParser<MultiPayLoadFeature> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 3, the last entry in ConfigReflection's type list.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[3]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "activated" field.</summary>
    public const int ActivatedFieldNumber = 1;
    /// <summary>
    /// false, 0 and 0 are the defaults and are skipped on write and on message merge, so merging a
    /// message whose Activated is false cannot switch the feature off here.
    /// </summary>
    private bool activated_;
    public bool Activated {
      get { return activated_; }
      set {
        activated_ = value;
      }
    }

    /// <summary>Field number for the "max_payload_size" field.</summary>
    public const int MaxPayloadSizeFieldNumber = 2;
    /// <summary>
    /// No range is enforced; any int32, negatives included, is stored and serialized as given.
    /// </summary>
    private int maxPayloadSize_;
    public int MaxPayloadSize {
      get { return maxPayloadSize_; }
      set {
        maxPayloadSize_ = value;
      }
    }

    /// <summary>Field number for the "max_elapsed_time_between_payloads" field.</summary>
    public const int MaxElapsedTimeBetweenPayloadsFieldNumber = 3;
    private int maxElapsedTimeBetweenPayloads_;
    public int MaxElapsedTimeBetweenPayloads {
      get { return maxElapsedTimeBetweenPayloads_; }
      set {
        maxElapsedTimeBetweenPayloads_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as MultiPayLoadFeature);
    }

    public bool Equals(MultiPayLoadFeature other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Activated != other.Activated) return false;
      if (MaxPayloadSize != other.MaxPayloadSize) return false;
      if (MaxElapsedTimeBetweenPayloads != other.MaxElapsedTimeBetweenPayloads) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Activated != false) hash ^= Activated.GetHashCode();
      if (MaxPayloadSize != 0) hash ^= MaxPayloadSize.GetHashCode();
      if (MaxElapsedTimeBetweenPayloads != 0) hash ^= MaxElapsedTimeBetweenPayloads.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Activated != false) {
        // Tags 8, 16 and 24 are fields 1 to 3 with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteBool(Activated);
      }
      if (MaxPayloadSize != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MaxPayloadSize);
      }
      if (MaxElapsedTimeBetweenPayloads != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MaxElapsedTimeBetweenPayloads);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Activated != false) {
        // A true bool is always one varint byte, so the size is the tag byte plus 1 with no
        // library call.
        size += 1 + 1;
      }
      if (MaxPayloadSize != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxPayloadSize);
      }
      if (MaxElapsedTimeBetweenPayloads != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxElapsedTimeBetweenPayloads);
      }
      return size;
    }

    public void MergeFrom(MultiPayLoadFeature other) {
      if (other == null) {
        return;
      }
      if (other.Activated != false) {
        Activated = other.Activated;
      }
      if (other.MaxPayloadSize != 0) {
        MaxPayloadSize = other.MaxPayloadSize;
      }
      if (other.MaxElapsedTimeBetweenPayloads != 0) {
        MaxElapsedTimeBetweenPayloads = other.MaxElapsedTimeBetweenPayloads;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Activated = input.ReadBool();
            break;
          }
          case 16: {
            MaxPayloadSize = input.ReadInt32();
            break;
          }
          case 24: {
            MaxElapsedTimeBetweenPayloads = input.ReadInt32();
            break;
          }
        }
      }
    }

    public MultiPayLoadFeature Clone() {
      return new MultiPayLoadFeature(this);
    }

    public MultiPayLoadFeature() {
    }

    public MultiPayLoadFeature(MultiPayLoadFeature other) : this() {
      // All three fields are value types, so a field-by-field copy is already a complete deep
      // copy.
      activated_ = other.activated_;
      maxPayloadSize_ = other.maxPayloadSize_;
      maxElapsedTimeBetweenPayloads_ = other.maxElapsedTimeBetweenPayloads_;
    }
  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
