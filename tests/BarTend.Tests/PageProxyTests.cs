/*
 * Checks, by reflection, every type in SDotNetFont's assembly whose name ends in "Page" or "Proxy"
 * and that nests a delegate_proxy_type, plus three named types. Each public event method on the
 * proxy must pass the native pointer the proxy was built on, and its second argument, to
 * Module1.LastPageEvent. After detach, each method must throw ArgumentNullException when called
 * with nulls. A block of unmanaged memory the size of the type's marshaled form serves as the
 * native pointer for each type.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

public class PageProxyTests
{
    [Fact]
    public unsafe void EveryPageProxyHandsItsEventsToTheNativePageUntilDetached()
    {
        Type[] pages = typeof(SDotNetFont).Assembly.GetTypes()
            .Where(t => (t.Name.EndsWith("Page") || t.Name.EndsWith("Proxy")) && t.GetNestedType("delegate_proxy_type") != null)
            .Concat(new[] { typeof(DataSourceDataTypeForm), typeof(NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource), typeof(DotNetPathAwareDropDown) }).ToArray();
        // These asserts fail the test if the name filter stops finding known proxies, so it can't
        // pass over an empty list.
        Assert.Contains(typeof(DataEntryPage), pages);
        Assert.Contains(typeof(DatabaseConfigurationProxy), pages);
        foreach (Type page in pages)
        {
            Type proxyType = page.GetNestedType("delegate_proxy_type");
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(page));
            // The proxy's single constructor takes the native pointer; Single() fails the test if
            // a proxy gains a second constructor.
            object proxy = proxyType.GetConstructors().Single().Invoke(new object[] { native });
            // Only methods declared on the proxy itself count as events; detach is left out
            // because it is called separately below.
            MethodInfo[] events = proxyType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.Name != "detach").ToArray();
            foreach (MethodInfo raise in events)
            {
                // Each argument is a new instance of its parameter type, with by-ref parameters
                // built from their element type, so Activator needs a value type or a public
                // parameterless constructor.
                object[] arguments = raise.GetParameters().Select(p => Activator.CreateInstance(p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType)).ToArray();
                // Resetting first makes the asserts below see this call's event, not one left from
                // the previous method.
                Module1.LastPageEvent = default;
                raise.Invoke(proxy, arguments);
                Assert.Equal(native, Module1.LastPageEvent.Page);
                // The second argument is compared as the event args, so every event method is
                // expected to take at least two parameters.
                Assert.Equal(arguments[1], Module1.LastPageEvent.Args);
            }
            proxyType.GetMethod("detach").Invoke(proxy, null);
            foreach (MethodInfo raise in events)
            {
                // After detach, null arguments must raise ArgumentNullException, which reflection
                // wraps in TargetInvocationException.
                object[] arguments = raise.GetParameters().Select(p => (object)null).ToArray();
                var thrown = Assert.Throws<TargetInvocationException>(() => raise.Invoke(proxy, arguments));
                Assert.IsType<ArgumentNullException>(thrown.InnerException);
            }
            Marshal.FreeHGlobal(native);
        }
    }
}
