/*
 * An attribute that accepts a Type argument, stores nothing and exposes no data.
 */
using System;
public sealed class MonoPInvokeCallbackAttribute : Attribute {
    public MonoPInvokeCallbackAttribute(Type type) {
    }
}
