/*
 * Declares a read-only Symbol string that operation data objects expose.
 */
using System;
using DriverObject;
namespace Operation
{
    public interface IOperationData
    {
        String Symbol { get; }
    }
}
