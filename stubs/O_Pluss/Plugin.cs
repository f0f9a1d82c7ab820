// Stand-in for the plug-in O_Pluss.dll of the updated program (not the plug-in itself): an empty
// library that carries a file version.
namespace O_Pluss
{
    public static class Plugin { }
}
