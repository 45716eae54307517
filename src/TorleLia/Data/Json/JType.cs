/*
 * Enumerates JSON value kinds; None is zero, so a default JType is None.
 */
using System;

namespace TorleLia.Data.Json
{
    public enum JType : int
    {
        None = 0,
        Null = 1,
        Bool = 2,
        Number = 3,
        String = 4,
        Object = 5,
        Array = 6,
    }

}
