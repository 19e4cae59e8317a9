/*
 * Lets managed events reach a native DynamicLayoutPage object. delegate_proxy_type keeps a raw
 * pointer to that object and forwards OnPropertiesChanged through Module1. Once detach clears the
 * pointer, later calls throw instead of forwarding.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using BarTender.Managed;

[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 712)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct DynamicLayoutPage
{
    private long __dummy;

    public class delegate_proxy_type
    {
        private unsafe DynamicLayoutPage* m_p_native_target;

        public unsafe delegate_proxy_type(DynamicLayoutPage* pNativeTarget)
        {
            this.m_p_native_target = pNativeTarget;
        }

        public unsafe void detach()
        {
            this.m_p_native_target = null;
        }
        public unsafe void OnPropertiesChanged(object arg0, LayoutEventArgs arg1)
        {
            // The pointer is read once into a local, so the null check and the forwarded call use
            // the same value.
            DynamicLayoutPage* native_target = this.m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.DynamicLayoutPage_OnPropertiesChanged(native_target, arg0, arg1);
        }
    }
}
