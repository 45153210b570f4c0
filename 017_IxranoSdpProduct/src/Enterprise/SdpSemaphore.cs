/*
 * Wraps a process-wide semaphore with a count of one. It raises PropertyChanged for IsReleased so
 * that observers can tell whether the lock is taken.
 */
using System.ComponentModel;
using System.Threading;

namespace Ixrano.Sdp.Product.Enterprise
{
   public sealed class SdpSemaphore : INotifyPropertyChanged
   {
      /// <summary>
      /// The semaphore is static, so every instance shares this single count.
      /// </summary>
      private static readonly Semaphore _semaphore = new Semaphore(1, 1);
      private bool _isReleased = true;

      private readonly object _lockObject = new object();

      internal void WaitOne()
      {
         // IsReleased turns false before blocking, so observers see the lock as taken even while
         // waiting.
         IsReleased = false;
         _semaphore.WaitOne();
      }

      internal void Release()
      {
         _semaphore.Release();
         IsReleased = true;
      }

      public bool IsReleased
      {
         get { return _isReleased; }
         private set
         {
            _isReleased = value;
            if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs("IsReleased"));
         }
      }

      public event PropertyChangedEventHandler PropertyChanged;
   }
}
