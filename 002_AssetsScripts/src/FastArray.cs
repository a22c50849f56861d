/*
 * A growable list that keeps its backing array across clear, so refills reuse storage. add grows
 * capacity four slots at a time, and reset copies another FastArray's used items into this one.
 */
using System;

public class FastArray<T>
{
    protected T[] data;
    private int usedIndex;

    public FastArray(int size = 4)
    {
        data = new T[size];
    }

    public void clear()
    {
        usedIndex = 0;
    }

    public void add(T t)
    {
        if (usedIndex == data.Length)
            expand();
        data[usedIndex++] = t;
    }

    public T get(int index)
    {   
        return data[index];
    }

    private void expand(int deltaSize = 4)
    {
        T[] newData = new T[data.Length + deltaSize];
        Array.Copy(data, newData, data.Length);
        data = newData;
    }

    public int length
    {
        get
        {
            return usedIndex;
        }
    }

    public void reset(FastArray<T> source)
    {
        // Grows by exactly the shortfall, so all source.length items fit.
        if (data.Length < source.length)
            expand(source.length - data.Length);

        Array.Copy(source.data, data, source.length);
        this.usedIndex =  source.length;
    }
}
