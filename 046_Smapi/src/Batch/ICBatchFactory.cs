/*
 * Disposable factory whose CreateInstance returns a new ICBatch.
 */
namespace Smapi.Batch
{
    using System;

    public interface ICBatchFactory : IDisposable
    {
        ICBatch CreateInstance();
    }
}
