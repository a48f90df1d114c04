// Stand-in for outside SDKs: placeholder until the SDK types are written.
internal class SdkPlaceholder_ { }
