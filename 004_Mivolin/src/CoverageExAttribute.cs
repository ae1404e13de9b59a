/*
 * A marker attribute with no data, applied to many classes here.
 */
using System;

public class CoverageExAttribute : Attribute
{
    public CoverageExAttribute()
    {
    }
}
