using Belvinia.Entities;

namespace Belvinia.Managers
{
    /// <summary>
    /// One account with one profile: create or log in, then keep the profile and its inventory at hand
    /// (see <see cref="SingleProfileGameManager{TProfile}"/>; its members are used on the class).
    /// </summary>
    public interface ISingleProfileGameManager<TProfile> where TProfile : AbstractProfile, new()
    {
    }
}
