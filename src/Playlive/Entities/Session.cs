/*
 * Identifies a session by its id, application and account. ApplicationId and AccountId can be set
 * only by the constructor. ToDictionary writes the three values under snake-case keys.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public class Session : Entity
    {
        #region Constructors

        public Session(string id, string applicationId, string accountId)
        {
            this.Id = id;
            this.ApplicationId = applicationId;
            this.AccountId = accountId;
        }

        #endregion

        #region Properties

        public string ApplicationId { get; private set; }

        public string AccountId { get; private set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "id", this.Id },
                { "application_id", this.ApplicationId },
                { "account_id", this.AccountId }
            };
        }

        #endregion

        public override string ToString()
        {
            // Id s1, application app and account acc give {s1 (app/acc)}.
            return string.Format("{{{0} ({1}/{2})}}", this.Id, this.ApplicationId, this.AccountId);
        }
    }
}
