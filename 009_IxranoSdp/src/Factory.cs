/*
 * Holds the single cached object FactoryManager resolves for T at construction; every accessor
 * returns that same object.
 */
namespace Ixrano.Sdp
{
    public class Factory<T>
    {
        T _factory;

        public T Instance
        {
            get { return _factory; }
        }

        public Factory()
        {
            _factory = FactoryManager.Get<T>();
        }

        public T op_MemberSelection() { return _factory; }
        public T Get() { return _factory; }
    }
}
