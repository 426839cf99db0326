/*
 * Holds a leagues configuration resource: a list of LeagueConfig entries and the name of the
 * rating property. Unlike the sibling resources, the content getter always produces a Content,
 * even when the data has no "content" dictionary. It writes that Content back through the setter,
 * which stores the entity itself under "content". ToDictionary flattens the content, and each
 * league within it, through their own ToDictionary methods.
 */
using System.Collections.Generic;

namespace Belvinia.Entities {
    public class LeaguesConfiguration : Resource {
        Content contentInstance = null;
        public override string TypeInFilter { get { return "LeaguesConfiguration"; } }

        public Content content
        {
            get
            {
                // Creates the wrapper even when getAsDict yields null, so this getter never
                // returns null.
                if (this.contentInstance == null)
                {
                    var d = this.getAsDict("content");
                    contentInstance = new Content();
                    contentInstance.Data = d;
                    // Goes through the setter, so the new Content object replaces the raw
                    // dictionary under "content".
                    this.content = contentInstance;
                }
                return this.contentInstance; 
            }
            set
            {
                this.contentInstance = value;
                // Stores the Content object itself, not value.Data as Achievement and Item do.
                this.setValue("content", value);
            }
        }

        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls)
        {
            var res = base.ToDictionary(skipNulls);
            if(content == null) 
            {
                this.AddValueToDictionary("content", null, skipNulls, ref res);
            }
            else
            {
                // Content is flattened to a plain dictionary with the same skipNulls.
                this.AddValueToDictionary("content", content.ToDictionary(skipNulls), skipNulls, ref res);
            }
            
            return res;
        }
        #endregion


        #region Nested classes
        public class Content : DictionaryBasedEntity {
            List<LeagueConfig> leagueConfigs = null;
            public Content() {}

            public List<LeagueConfig> leagues
            {
                get 
                {
                    // Converts "leagues" on first read and assigns it through the setter, so the
                    // converted list is also written back under "leagues".
                    if (this.leagueConfigs == null)
                    {
                        this.leagues = this.convertToList<LeagueConfig>("leagues");
                    }
                    return this.leagueConfigs;
                }
                set 
                {
                    this.leagueConfigs = value;
                    this.setValue("leagues", value);
                }
            }

            public string rating_property_name
            {
                get { return this.getValueOrDefault<string>("rating_property_name"); }
                set { this.setValue("rating_property_name", value); }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls)
            {
                var res = new Dictionary<string, object>();

                AddValueToDictionary("rating_property_name", this.rating_property_name, skipNulls, ref res);

                // Stays null when there are no leagues, so a null value goes to
                // AddValueToDictionary.
                List<object> leaguesDictionaries = null;
            
                if (this.leagues != null)
                {
                    leaguesDictionaries = new List<object>();
                    for(int i=0; i<this.leagues.Count; i++)
                    {
                        var league = this.leagues[i];
                        // Each league is flattened individually, so the output holds plain
                        // dictionaries rather than LeagueConfig objects.
                        leaguesDictionaries.Add(league.ToDictionary(skipNulls));
                    }
                }

                AddValueToDictionary("leagues", leaguesDictionaries, skipNulls, ref res);

                return res;
            }

        }
        #endregion
    }
}
