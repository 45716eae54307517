/*
 * Declares importer delegates that turn an input into a value, and a struct describing one
 * reflected member.
 */
using System;
using System.Reflection;

namespace TorleLia.Data.Json
{
    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        public System.Reflection.MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
