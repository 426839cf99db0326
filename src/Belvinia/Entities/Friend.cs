namespace Belvinia.Entities
{
    /// <summary>
    /// The data structure class for friend relation elements.
    /// </summary>
    public class Friend : RelationElement
    {
        #region utility
        /// <summary>
        /// Public overridden member that gets the service filter type string required by Playlive Friends relation service.
        /// </summary>
        /// <value>
        /// [readonly] Filter type requested by runtime Playlive Friends relation service endpoints.
        /// </value>
        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter
        {
            // Filter type the relation service uses to select friend relations. JsonIgnore keeps
            // this constant out of serialized entity bodies.
            get { return "ProfileFriend"; }
        }
        #endregion
    }
}
