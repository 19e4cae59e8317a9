using System;
using System.Runtime.InteropServices;

/// <summary>
/// Size must stay 296 bytes to match the native layout this struct stands for.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 296)]
[CLSCompliant(false)]
public unsafe struct BTWinFormsDataNavigator
{
    /// <summary>
    /// Simple wrapper to prevent delegate races during destruction.
    /// </summary>
    public class delegate_proxy_type
    {
        /// <summary>
        /// Create a new instance to wrap the native target object
        /// </summary>
        /// <param name="pNativeTarget">
        /// The native target object to wrap.
        /// </param>
        public delegate_proxy_type(BTWinFormsDataNavigator* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        /// <summary>
        /// Remove any reference to the native <em>target</em> to
        /// prevent potential delegate races during destruction.
        /// </summary>
        public void detach()
        {
            this.m_p_native_target = null;
        }

        private BTWinFormsDataNavigator* m_p_native_target;
    }
}
