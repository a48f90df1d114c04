/// <summary>
/// Object data contract exposing DisName, DataIndex, raw bytes and quality, with base info read
/// from a BinarySerializer.
/// </summary>
public interface IObjectData {

    string DisName { get; }
    int DataIndex { get; }

    byte[] GetData();
    int GetQuality();
    void SetBaseInfo(BinarySerializer bin);
}
