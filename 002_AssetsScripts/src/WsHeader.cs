/// <summary>
/// One decoded WebSocket frame header (RFC 6455 section 5.2). Length is the header's own size in
/// bytes (extended length and masking key included); PayloadLength is the size of the data after it.
/// </summary>
public class Header
{
    public bool IsFIN;
    public bool IsRSV1;
    public bool IsRSV2;
    public bool IsRSV3;
    public OpCode OpCode;
    public bool IsMasked;
    public int PayloadLength;
    public int MaskingKeyOffset;
    public int Length;
}
