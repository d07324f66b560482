/*
 * A social profile; IViral exposes the player's own profile, friends' profiles and lookup by id.
 */
namespace CyvoVia.Gourmania.Model.Viral
{
    public interface IProfile
    {
        string Id { get; }

        string FirstName { get; }

        string LastName { get; }

        string Name { get; }

        string Picture { get; }

        ProfileGender Gender { get; }
    }
}
