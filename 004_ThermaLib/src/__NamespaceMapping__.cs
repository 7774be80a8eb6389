/*
 * Declares delegate types for JNI callbacks that take the env and class pointers plus arguments.
 */
using System;

delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate int _JniMarshal_PPL_I (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPBBB_V (IntPtr jnienv, IntPtr klass, sbyte p0, sbyte p1, sbyte p2);
