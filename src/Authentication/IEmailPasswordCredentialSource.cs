/*
 * Defines storing, loading and clearing one saved email and password login.
 */
namespace Selrolor.Authentication
{
    public interface IEmailPasswordCredentialSource
    {
        bool Load(out EmailPasswordLoginData credentials);

        void Reset();

        void Save(EmailPasswordLoginData credentials);
    }
}
