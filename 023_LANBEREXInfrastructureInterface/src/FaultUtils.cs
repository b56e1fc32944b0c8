/*
 * Turns an application fault into a WCF fault exception whose reason text is the fault's message.
 */
using LANBEREX.Infrastructure.Interface.Exceptions;
using System;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface
{
    public static class FaultUtils
    {
        public static FaultException CreateFaultException<TFault>(TFault fault) where TFault : ApplicationFault
        {
            // Uses fault.GetType() rather than TFault, so a derived fault yields a FaultException
            // of its own type. A null Message becomes an empty reason.
            return (FaultException)typeof(FaultException<>)
                    .MakeGenericType(fault.GetType())
                    .GetConstructor(new Type[] { fault.GetType(), typeof(FaultReason) })
                    .Invoke(new object[] { fault, new FaultReason(fault.Message ?? string.Empty) });
        }
    }
}
