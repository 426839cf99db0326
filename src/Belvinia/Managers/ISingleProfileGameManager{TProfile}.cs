using Belvinia.Entities;

namespace Belvinia.Managers
{
    // Empty: callers use the members of SingleProfileGameManager itself.
    public interface ISingleProfileGameManager<TProfile> where TProfile : AbstractProfile, new()
    {
    }
}
