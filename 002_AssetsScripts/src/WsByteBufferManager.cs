using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// Pool of equally sized receive buffers for WsTcp. Borrowing from an empty pool allocates a new
/// buffer; only buffers of the pool's size are taken back, others are left to the GC.
/// </summary>
public class WsByteBufferManager : WsIBufferManager
{
    private readonly int _bufferSize;
    private readonly ConcurrentStack<byte[]> _buffers = new ConcurrentStack<byte[]>();

    public WsByteBufferManager(int initialCount, int bufferSize)
    {
        _bufferSize = bufferSize;
        for (int i = 0; i < initialCount; i++)
            _buffers.Push(new byte[bufferSize]);
    }

    public byte[] BorrowBuffer()
    {
        byte[] buffer;
        return _buffers.TryPop(out buffer) ? buffer : new byte[_bufferSize];
    }

    public void ReturnBuffer(byte[] buffer)
    {
        if (buffer != null && buffer.Length == _bufferSize)
            _buffers.Push(buffer);
    }

    public void ReturnBuffers(IEnumerable<byte[]> buffers)
    {
        foreach (var buffer in buffers)
            ReturnBuffer(buffer);
    }

    public void ReturnBuffers(params byte[][] buffers)
    {
        ReturnBuffers((IEnumerable<byte[]>)buffers);
    }
}
