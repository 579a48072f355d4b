/*
 * Builds the file descriptor for the four network configuration messages once, in the static
 * constructor, and exposes it so each message's Descriptor property can pick its own entry by
 * index. The descriptor is parsed from serialized schema bytes embedded as Base64 and paired with
 * the CLR types, their parsers and their property names, which lets reflection and JSON formatting
 * map schema fields onto the C# properties.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace TalriZo.Network {

  /// <summary>Holder for reflection information generated from Config.proto</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static partial class ConfigReflection {
    #region Descriptor
    /// <summary>File descriptor for Config.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property runs the static constructor first, so descriptor is populated before
      // any caller sees it.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static ConfigReflection() {
      // The Base64 text is the serialized schema that FromGeneratedCode parses; changing any
      // character alters or breaks the descriptor.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgxDb25maWcucHJvdG8SDGF1ZGlvY29ubmVjdCJHCgxTZXJ2ZXJDb25maWcS",
            "DAoEbmFtZRgBIAEoCRIPCgd2ZXJzaW9uGAIgASgJEhgKEG9wZXJhdGluZ19z",
            "eXN0ZW0YAyABKAkivwEKDENsaWVudENvbmZpZxIMCgRuYW1lGAEgASgJEhMK",
            "C2FwcF92ZXJzaW9uGAMgASgJEhgKEGFwcF92ZXJzaW9uX2NvZGUYBCABKAUS",
            "EwoLYXBpX3ZlcnNpb24YBSABKAUSEwoLc2FtcGxlX3JhdGUYBiABKAUSDAoE",
            "Yml0cxgHIAEoBRIQCghjaGFubmVscxgIIAEoBRIoCghmZWF0dXJlcxgJIAEo",
            "CzIWLmF1ZGlvY29ubmVjdC5GZWF0dXJlcyJECghGZWF0dXJlcxI4Cg1tdWx0",
            "aV9wYXlsb2FkGAEgASgLMiEuYXVkaW9jb25uZWN0Lk11bHRpUGF5TG9hZEZl",
            "YXR1cmUibQoTTXVsdGlQYXlMb2FkRmVhdHVyZRIRCglhY3RpdmF0ZWQYASAB",
            "KAgSGAoQbWF4X3BheWxvYWRfc2l6ZRgCIAEoBRIpCiFtYXhfZWxhcHNlZF90",
            "aW1lX2JldHdlZW5fcGF5bG9hZHMYAyABKAVCTwomY29tLmF6ZWZzdy5hdWRp",
            "b2Nvbm5lY3QubmV0d29yay5jb25maWdCCVR5cGVQcm90b1ABoAEBqgIUQXVk",
            "aW9Db25uZWN0Lk5ldHdvcmtiBnByb3RvMw=="));
      // The empty dependency array links in no other descriptor. The order of the type list
      // defines the MessageTypes indexes 0 to 3 used by the four messages, and each property-name
      // array must follow its message's field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::TalriZo.Network.ServerConfig), global::TalriZo.Network.ServerConfig.Parser, new[]{ "Name", "Version", "OperatingSystem" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TalriZo.Network.ClientConfig), global::TalriZo.Network.ClientConfig.Parser, new[]{ "Name", "AppVersion", "AppVersionCode", "ApiVersion", "SampleRate", "Bits", "Channels", "Features" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TalriZo.Network.Features), global::TalriZo.Network.Features.Parser, new[]{ "MultiPayload" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::TalriZo.Network.MultiPayLoadFeature), global::TalriZo.Network.MultiPayLoadFeature.Parser, new[]{ "Activated", "MaxPayloadSize", "MaxElapsedTimeBetweenPayloads" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
