// The GUI part of the scene (placeholder until written).
namespace Play
{
    public static partial class Scene
    {
        static void BuildGui() { }
    }
}
