/*
 * Managed binding for the library's Java Device type, registered under its Java name. The internal
 * constructor keeps subclasses outside this assembly.
 */
using System;
using Android.Runtime;

namespace UK.CO.Calbevo.Thermalib
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']"
    [global::Android.Runtime.Register ("uk/co/calbevo/thermalib/Device", DoNotGenerateAcw=true)]
    public abstract class Device : global::Java.Lang.Object {

        internal Device ()
        {
        }
    }
}
