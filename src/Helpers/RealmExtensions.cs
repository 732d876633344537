using System.Collections.Generic;
using System.Linq;
using lanvaNix.Models;
using Newtonsoft.Json;
using Realms;

namespace lanvaNix.Helpers
{
    public static class RealmExtensions
    {
        /// <summary>
        /// Stores the object the JSON describes, replacing the one with its primary key.
        /// </summary>
        public static T CreateOrUpdateObjectFromJson<T>(this Realm realm, string json) where T : RealmObject
        {
            var item = JsonConvert.DeserializeObject<T>(json);
            realm.Write(() => realm.Add(item, update: true));
            return item;
        }

        /// <summary>
        /// The local set of T becomes the JSON's set: its records are added or updated and the local
        /// ones it no longer lists are removed. A record the JSON marks Deleted is removed too, unless
        /// undelete is set, which keeps it as not deleted.
        /// </summary>
        public static void SyncAllFromJson<T>(this Realm realm, string json, bool undelete) where T : RealmObject, IBaseRealmObject
        {
            var items = JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>();

            realm.Write(() =>
            {
                if (undelete)
                {
                    items.ForEach(x => x.Deleted = false);
                }

                var vigentes = items.Where(x => !x.Deleted).ToList();
                var ids = new HashSet<string>(vigentes.Select(x => x.RegistroID));

                foreach (var local in realm.All<T>().ToList().Where(x => !ids.Contains(x.RegistroID)))
                {
                    realm.Remove(local);
                }

                foreach (var item in vigentes)
                {
                    realm.Add(item, update: true);
                }
            });
        }
    }
}
