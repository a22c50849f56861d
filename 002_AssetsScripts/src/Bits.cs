/// <summary>
/// Wraps an int used as bit flags: on, off and toggle apply a mask and return the new value, while
/// set either writes a whole value or switches a mask on or off.
/// </summary>
public class Bits 
{
    private int m_Value;

    public Bits() : this(0) 
    { 

    }

    public Bits(int mask)
    {
        m_Value = mask;
    }

    public int value { get { return m_Value; }  }

    public void clear()
    {
        m_Value = 0;
    }

    public int on(int mask)
    {
        return m_Value |= mask;
    }

    public int off(int mask)
    {
        return m_Value &= ~mask;
    }

    public void set(int mask, bool v)
    {
        if (v)
            m_Value |= mask;
        else
            m_Value &= ~mask;
    }

	public void set(int value)
	{
		m_Value = value;
	}

    public int toggle(int mask)
    {
        return m_Value ^= mask;
    }

    public bool has(int mask)
    {
        // True only if every bit of mask is set, so a mask of 0 is always true.
        return (m_Value & mask) == mask;
    }
}
