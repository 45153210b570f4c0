/*
 * Wraps a native batch factory pointer. Construction and release go to NativeBatchFactoryWrapper,
 * and Dispose is overridden only to forward to it.
 */
namespace Smapi
{
	//Factory wrapper - can creates batches of commands for a specified SapiProduct
  internal partial class CBatchFactory : NativeBatchFactoryWrapper, Batch.ICBatchFactory
	{
		public unsafe CBatchFactory(ICS_BatchFactory* nativeInterface) : base(nativeInterface)
		{
		}

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
          // This class holds nothing of its own to free; the finally makes the base release run
          // whatever happens in the try.
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
        }
        finally
        {
          base.Dispose(false);
        }
      }

    }
	}
}
