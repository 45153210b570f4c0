/*
 * Plain holder of a surface's name, id and image path, not marked Serializable.
 */
namespace Se.Ixrano.Buc.Data
{
    public class SurfaceDescription
    {
        public string Name;
        public string Id;
        public string PathToImage;
    }
}
