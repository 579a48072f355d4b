/*
 * Three protobuf messages describe a client's configuration: ClientConfig holds identity, version
 * and audio format fields plus an optional Features, which holds an optional MultiPayLoadFeature.
 * Each type writes only fields that differ from their default (empty string, zero, false or null),
 * in field-number order with one-byte tags. WriteTo does the writing and CalculateSize must
 * predict its exact byte count. Parsing goes through the static Parser, which fills an empty
 * instance via MergeFrom(CodedInputStream); nested messages are created on demand and merged into
 * rather than replaced. A field added to one type must also be handled in its copy constructor,
 * Equals, GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
namespace TalriZo.Network {
  /// <summary>
  /// Holds the client configuration
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClientConfig : pb::IMessage<ClientConfig> {
    /// <summary>
    /// One parser is shared by every parse call; its factory supplies a fresh empty ClientConfig
    /// for each message, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ClientConfig> _parser = new pb::MessageParser<ClientConfig>(() => new ClientConfig());
    public static pb::MessageParser<ClientConfig> Parser { get { return _parser; } }

    public static pb::Reflection.MessageDescriptor Descriptor {
      // This is the second message type in the ConfigReflection file descriptor, so the index must
      // follow the declaration order there; Features and MultiPayLoadFeature use indexes 2 and 3.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[1]; }
    }

    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public ClientConfig() {
    }

    /// <summary>
    /// Strings and ints are copied as they are, since strings are immutable, but Features is cloned
    /// so that changing the copy's nested messages leaves the original untouched; a null Features
    /// stays null.
    /// </summary>
    public ClientConfig(ClientConfig other) : this() {
      name_ = other.name_;
      appVersion_ = other.appVersion_;
      appVersionCode_ = other.appVersionCode_;
      apiVersion_ = other.apiVersion_;
      sampleRate_ = other.sampleRate_;
      bits_ = other.bits_;
      channels_ = other.channels_;
      Features = other.features_ != null ? other.Features.Clone() : null;
    }

    /// <summary>
    /// The copy is deep through every level of nesting, because Features and MultiPayLoadFeature
    /// clone themselves in turn.
    /// </summary>
    public ClientConfig Clone() {
      return new ClientConfig(this);
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as empty rather than null, and the setter rejects null, so the Length checks in
    /// WriteTo, CalculateSize and GetHashCode can read it without a null check.
    /// </summary>
    private string name_ = "";

    /// <summary>
    /// Length-prefixed name of the client
    /// </summary>
    public string Name {
      get { return name_; }
      set {
        // Throws ArgumentNullException on null, so clearing the name means assigning an empty
        // string, which is then left off the wire.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AppVersion" field.</summary>
    public const int AppVersionFieldNumber = 3;
    private string appVersion_ = "";

    /// <summary>
    /// Client version
    /// </summary>
    public string AppVersion {
      get { return appVersion_; }
      set {
        appVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AppVersionCode" field.</summary>
    public const int AppVersionCodeFieldNumber = 4;
    private int appVersionCode_;

    /// <summary>
    /// Client version code
    /// </summary>
    public int AppVersionCode {
      get { return appVersionCode_; }
      set {
        appVersionCode_ = value;
      }
    }

    /// <summary>Field number for the "ApiVersion" field.</summary>
    public const int ApiVersionFieldNumber = 5;
    private int apiVersion_;

    /// <summary>
    /// Client API version code
    /// </summary>
    public int ApiVersion {
      get { return apiVersion_; }
      set {
        apiVersion_ = value;
      }
    }

    /// <summary>Field number for the "SampleRate" field.</summary>
    public const int SampleRateFieldNumber = 6;
    private int sampleRate_;

    /// <summary>
    /// Audio sample rate in Hz
    /// </summary>
    public int SampleRate {
      get { return sampleRate_; }
      set {
        sampleRate_ = value;
      }
    }

    /// <summary>Field number for the "Bits" field.</summary>
    public const int BitsFieldNumber = 7;
    private int bits_;
    
    /// <summary>
    /// Number of bits per sample
    /// </summary>
    public int Bits {
      get { return bits_; }
      set {
        bits_ = value;
      }
    }

    /// <summary>Field number for the "Channels" field.</summary>
    public const int ChannelsFieldNumber = 8;
    private int channels_;

    /// <summary>
    /// Number of channels in the audio
    /// </summary>
    public int Channels {
      get { return channels_; }
      set {
        channels_ = value;
      }
    }

    /// <summary>Field number for the "Features" field.</summary>
    public const int FeaturesFieldNumber = 9;
    /// <summary>
    /// Null means the field is absent: it is written, sized and hashed only when non-null, and both
    /// MergeFrom overloads create it when it is first needed.
    /// </summary>
    private global::TalriZo.Network.Features features_;
    
    public Features Features {
      get { return features_; }
      set {
        features_ = value;
      }
    }

    /// <summary>
    /// A non-ClientConfig argument becomes null through the cast and so compares false in the typed
    /// overload.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as ClientConfig);
    }

    /// <summary>
    /// Compares values field by field; Features goes through object.Equals, so two nulls match and
    /// two instances are compared by Features.Equals.
    /// </summary>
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
      if (!object.Equals(Features, other.Features)) return false;
      return true;
    }

    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so equal messages hash alike; XOR also
      // makes the result independent of the order in which fields are folded in.
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (AppVersion.Length != 0) hash ^= AppVersion.GetHashCode();
      if (AppVersionCode != 0) hash ^= AppVersionCode.GetHashCode();
      if (ApiVersion != 0) hash ^= ApiVersion.GetHashCode();
      if (SampleRate != 0) hash ^= SampleRate.GetHashCode();
      if (Bits != 0) hash ^= Bits.GetHashCode();
      if (Channels != 0) hash ^= Channels.GetHashCode();
      if (features_ != null) hash ^= Features.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each raw tag is (field number &lt;&lt; 3) | wire type: Name is field 1 and length-delimited
    /// (type 2), giving 10, and AppVersionCode is field 4 and a varint (type 0), giving 32.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (AppVersion.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AppVersion);
      }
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
      if (features_ != null) {
        // Features is field 9 and length-delimited, so (9 << 3) | 2 = 74; WriteMessage prefixes
        // the nested bytes with their length.
        output.WriteRawTag(74);
        output.WriteMessage(Features);
      }
    }

    public int CalculateSize() {
      // Must match WriteTo byte for byte: every tag here is below 128 and so takes one byte, to
      // which each field adds its varint size or its length prefix plus content; a negative int32
      // takes ten varint bytes.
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
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Features);
      }
      return size;
    }

    /// <summary>
    /// Takes only values that are not defaults in other, so a merge can never reset a field. For
    /// example, if this has SampleRate 44100 and other has 0, the result keeps 44100. A null other
    /// changes nothing.
    /// </summary>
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
      if (other.features_ != null) {
        // An empty instance is created first, so other's Features is merged into this message's
        // own object and never shared with it.
        if (features_ == null) {
          features_ = new global::TalriZo.Network.Features();
        }
        Features.MergeFrom(other.Features);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop; for nested messages, ReadMessage sets that limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are read past and discarded, including any with field number 2, which
            // this type does not declare, so they are not kept for a later WriteTo.
            input.SkipLastField();
            break;
          // When a scalar tag appears more than once, each occurrence overwrites the one before,
          // so the last value wins.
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
            // A second tag 74 merges into the existing Features instead of replacing it, following
            // the protobuf rule for embedded messages.
            if (features_ == null) {
              features_ = new global::TalriZo.Network.Features();
            }
            input.ReadMessage(features_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Optional features
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Features : pb::IMessage<Features> {
    /// <summary>
    /// Works like ClientConfig's parser: the factory gives an empty Features, which
    /// MergeFrom(CodedInputStream) fills.
    /// </summary>
    private static readonly pb::MessageParser<Features> _parser = new pb::MessageParser<Features>(() => new Features());
    public static pb::MessageParser<Features> Parser { get { return _parser; } }

    public static pb::Reflection.MessageDescriptor Descriptor {
      // Third message type in the ConfigReflection file descriptor.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[2]; }
    }

    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Features() {
    }

    public Features(Features other) : this() {
      // Clones the nested MultiPayLoadFeature so that the copy and the original never share it.
      MultiPayload = other.multiPayload_ != null ? other.MultiPayload.Clone() : null;
    }

    public Features Clone() {
      return new Features(this);
    }

    /// <summary>Field number for the "MultiPayload" field.</summary>
    public const int MultiPayloadFieldNumber = 1;
    /// <summary>
    /// A null value here counts in PayloadFormatterFactory the same as a feature that is not
    /// activated.
    /// </summary>
    private global::TalriZo.Network.MultiPayLoadFeature multiPayload_;

    public MultiPayLoadFeature MultiPayload {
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
      return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Its only field is number 1 and length-delimited, which gives tag 10.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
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

    /// <summary>
    /// Merges recursively and creates an empty MultiPayLoadFeature first, so other's instance is
    /// never adopted.
    /// </summary>
    public void MergeFrom(Features other) {
      if (other == null) {
        return;
      }
      if (other.multiPayload_ != null) {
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
          // A repeated tag 10 merges into the existing MultiPayLoadFeature rather than replacing
          // it.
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
  }

  /// <summary>
  /// MultiPayloads of audio features
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MultiPayLoadFeature : pb::IMessage<MultiPayLoadFeature> {
    private static readonly pb::MessageParser<MultiPayLoadFeature> _parser = new pb::MessageParser<MultiPayLoadFeature>(() => new MultiPayLoadFeature());
    public static pb::MessageParser<MultiPayLoadFeature> Parser { get { return _parser; } }

    public static pb::Reflection.MessageDescriptor Descriptor {
      // Fourth message type in the ConfigReflection file descriptor.
      get { return global::TalriZo.Network.ConfigReflection.Descriptor.MessageTypes[3]; }
    }

    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public MultiPayLoadFeature() {
    }

    /// <summary>
    /// All three fields are value types, so copying them one by one already makes a full copy.
    /// </summary>
    public MultiPayLoadFeature(MultiPayLoadFeature other) : this() {
      activated_ = other.activated_;
      maxPayloadSize_ = other.maxPayloadSize_;
      maxElapsedTimeBetweenPayloads_ = other.maxElapsedTimeBetweenPayloads_;
    }

    public MultiPayLoadFeature Clone() {
      return new MultiPayLoadFeature(this);
    }

    /// <summary>Field number for the "Activated" field.</summary>
    public const int ActivatedFieldNumber = 1;
    /// <summary>
    /// PayloadFormatterFactory creates a MultiPayloadFormatter only when this is true; otherwise
    /// the two int fields are ignored.
    /// </summary>
    private bool activated_;

    public bool Activated {
      get { return activated_; }
      set {
        activated_ = value;
      }
    }

    /// <summary>Field number for the "MaxPayloadSize" field.</summary>
    public const int MaxPayloadSizeFieldNumber = 2;
    /// <summary>
    /// Passed unchanged to MultiPayloadFormatter as its buffer length; that constructor throws for
    /// values below 0 or above 65507, so the factory throws too.
    /// </summary>
    private int maxPayloadSize_;

    public int MaxPayloadSize {
      get { return maxPayloadSize_; }
      set {
        maxPayloadSize_ = value;
      }
    }

    /// <summary>Field number for the "MaxElapsedTimeBetweenPayloads" field.</summary>
    public const int MaxElapsedTimeBetweenPayloadsFieldNumber = 3;
    /// <summary>
    /// MultiPayloadFormatter compares this with a Stopwatch's ElapsedMilliseconds, so it acts as
    /// milliseconds there; a value of 0 or below flushes on every call once the watch is running.
    /// </summary>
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
      return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// The three varint fields, numbers 1, 2 and 3, give tags 8, 16 and 24 from (n &lt;&lt; 3) | 0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Activated != false) {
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
        // One tag byte plus one value byte, because true is encoded as the varint 1.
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

    /// <summary>
    /// Because false and 0 are skipped, a merge can turn Activated on but never off, and it cannot
    /// zero either size.
    /// </summary>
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
  }
	
}
