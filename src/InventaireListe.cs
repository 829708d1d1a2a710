/*
 * Defines Matching, the record that ties an item name to an inventory cell index and whose
 * Contains is an exact name comparison, plus an empty generic list holder.
 */
using System.Collections.Generic;

public class InventaireListe<T>
{
    public List<T> slots = new List<T>();

    void Start()
    {
    }

    void Update()
    {
    }
}
public class Matching
{
    public int position;
    public string nomObj;


    public Matching(int p, string n)
    {
        this.position = p;
        this.nomObj = n;
    }

    public bool Contains(string n)
    {
        if (nomObj == n)
        {
            return true;
        }
        return false;
    }
}
