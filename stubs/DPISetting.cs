// Stand-in for Framework.Library.Enum.DPISetting, part of a library that is not in this
// repository: the two settings the controls compare against.
namespace Framework.Library.Enum
{
    public enum DPISetting
    {
        Setting_100,
        Normal_125,
    }
}
