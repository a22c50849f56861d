using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single character in the Bitmap font.
/// </summary>

[System.Serializable]
public class BMGlyph
{
    public int index;
    public int x;
    public int y;
    public int width;
    public int height;
    public int offsetX;
    public int offsetY;
    public int advance;
    public int channel;
    public List<int> kerning;  // Stored as array of kernings, for example [char1, offset1, char2, offset2, char3, offset3]

    /// <summary>
    /// Retrieve the kerning offset for the specified character. Here for backwards compatibility.
    /// </summary>
    /// <param name="previousChar"></param>
    /// <returns></returns>

    public int GetKerning(int previousChar)
    {
        // Returns 0 when previousChar is 0 or has no pair. Entries are read in pairs, so the list
        // must have even length or a match on the last key throws.
        if (kerning != null && previousChar != 0)
        {
            for (int i = 0, imax = kerning.Count; i < imax; i += 2)
            {
                if(kerning[i] == previousChar)
                {
                    return kerning[i + 1];
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Used by Munro fonts, and simple enough to be standardized.
    /// Alternatively I could make fonts expose a dictionary of some sort instead of storing kerning(int, int) in the glyph itself.
    /// </summary>

    public void SetKerning(int previousChar, int amount)
    {
        // An existing previousChar has its offset replaced in place and a new one is appended as a
        // pair, so each key appears once.
        if (kerning == null) kerning = new List<int>();

        for(int i=0;i < kerning.Count; i += 2)
        {
            if (kerning[i] == previousChar)
            {
                kerning[i + 1] = amount;
                return;
            }
        }

        kerning.Add(previousChar);
        kerning.Add(amount);
    }

    /// <summary>
    /// Trim the glyph by the specified amount.
    /// </summary>

    public void Trim(int xMin, int yMin, int xMax, int yMax)
    {
        // The far edges are taken before any change, so the right and bottom clips use the
        // original extent. For example x=2, width=10, xMin=5, xMax=9 gives x=5, offsetX+3 and
        // width 4.
        int x1 = x + width;
        int y1 = y + height;

        if (x < xMin)
        {
            int offset = xMin - x;
            x += offset;
            width -= offset;
            offsetX += offset;
        }

        if (y < yMin)
        {
            int offset = yMin - y;
            y += offset;
            height -= offset;
            offsetY += offset;
        }

        if (x1 > xMax) width -= x1 - xMax;
        if (y1 > yMax) height -= y1 - yMax;
    }
}
