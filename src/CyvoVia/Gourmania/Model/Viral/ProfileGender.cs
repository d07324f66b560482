/*
 * A profile's gender; Unknown is 0, the default value.
 */
namespace CyvoVia.Gourmania.Model.Viral
{
    public enum ProfileGender
    {
        Unknown,
        Male,
        Female,
    }
}
