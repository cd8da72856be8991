/*
 * An attribute that takes a type argument; the constructor ignores it and nothing is stored.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
