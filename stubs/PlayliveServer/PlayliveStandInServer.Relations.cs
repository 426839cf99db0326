// Stand-in for the Playlive REST server (for the Belvinia client): relations (ordered lists of
// elements such as friend lists), purchases made by creating a Transaction.Buy relation element, and inventories made by
// creating an Inventory one.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer
    {
        readonly List<JObject> relationElements = new List<JObject>();

        void AddRelationRoutes()
        {
            Route("POST", "relations", call => Reply.Created(CreateRelationElement(call, call.Json)));
            Route("POST", "relations/bulk", ImportRelationElements);
            Route("GET", "relations", call => Reply.Json(new JArray(Select(relationElements.OrderBy(e => (int)e["ord"]), call))));
            Route("GET", "relations/{relation}", call => Reply.Json(new JArray(Select(Relation(call["relation"]), call, "relation_id"))));
            Route("PUT", "relations", UpdateRelationElement);
            Route("DELETE", "relations/{relation}", DeleteRelationElements);
        }

        // by ord; 404 when it has none
        List<JObject> Relation(string relationId)
        {
            var elements = relationElements.Where(e => (string)e["relation_id"] == relationId).OrderBy(e => (int)e["ord"]).ToList();
            if (elements.Count == 0) throw ServerError.NotFound("relation", "No relation " + relationId);
            return elements;
        }

        JObject CreateRelationElement(ServerCall call, JObject sent)
        {
            string type = (string)sent["relation_type"];
            if (type == "Transaction.Buy") return Buy(call, sent);
            if (type == "Inventory") return CreateInventory(call, sent);

            string elementId = (string)sent["element_id"];
            if (string.IsNullOrEmpty(elementId)) throw ServerError.Invalid("element-id", "Field 'element_id' is required");
            string relationId = (string)sent["relation_id"];
            int ord = 0;
            if (!string.IsNullOrEmpty(relationId))
            {
                var relation = Relation(relationId);
                if (relation.Any(e => (string)e["element_id"] == elementId))
                    throw ServerError.NotAllowed("already-in-relation", "AlreadyInRelation", elementId + " is in relation " + relationId);
                ord = (int)relation.Last()["ord"] + 1;
            }
            var element = (JObject)sent.DeepClone();
            element["id"] = ServerCall.NewId();
            element["relation_id"] = string.IsNullOrEmpty(relationId) ? ServerCall.NewId() : relationId;
            if (sent["ord"] == null || sent["ord"].Type == JTokenType.Null) element["ord"] = ord;
            element["creation_time"] = ServerCall.Now();
            element["account_id"] = call.AccountId;
            relationElements.Add(element);
            return element;
        }

        // body {"relation_id" (none: a new relation), "element_ids", "relation_type", "properties" (one per element, in order)}
        Reply ImportRelationElements(ServerCall call)
        {
            var ids = call.Json["element_ids"] as JArray;
            if (ids == null || ids.Count == 0) throw ServerError.Invalid("element-ids", "Field 'element_ids' is required");
            var properties = call.Json["properties"] as JArray;
            string relationId = (string)call.Json["relation_id"];
            var created = new JArray();
            for (int i = 0; i < ids.Count; i++)
            {
                var sent = new JObject { ["relation_id"] = relationId, ["element_id"] = ids[i], ["relation_type"] = call.Json["relation_type"] };
                if (properties != null && i < properties.Count) sent["properties"] = properties[i];
                var element = CreateRelationElement(call, sent);
                relationId = (string)element["relation_id"];
                created.Add(element);
            }
            return Reply.Created(created);
        }

        // query element_id (and ord to move it), body {"relation_id", fields to set (properties key by key)}
        Reply UpdateRelationElement(ServerCall call)
        {
            string elementId = call.QueryValue("element_id");
            var element = Relation(call.Required("relation_id")).FirstOrDefault(e => (string)e["element_id"] == elementId);
            if (element == null) throw ServerError.NotFound("relation-element", "No element " + elementId + " in relation " + call.Json["relation_id"]);
            int ord;
            if (int.TryParse(call.QueryValue("ord"), out ord)) element["ord"] = ord;
            foreach (var field in call.Json)
            {
                if (field.Value.Type == JTokenType.Null || field.Key == "id" || field.Key == "relation_id" || field.Key == "element_id" || field.Key == "ord") continue;
                if (field.Key == "properties" && field.Value is JObject props && element["properties"] is JObject mine) mine.Merge(props);
                else element[field.Key] = field.Value.DeepClone();
            }
            return Reply.Json(element);
        }

        // with query element_id: that element; without: the whole relation
        Reply DeleteRelationElements(ServerCall call)
        {
            var relation = Relation(call["relation"]);
            string elementId = call.QueryValue("element_id");
            var removed = elementId == null ? relation : relation.Where(e => (string)e["element_id"] == elementId).ToList();
            if (removed.Count == 0) throw ServerError.NotFound("relation-element", "No element " + elementId + " in relation " + call["relation"]);
            foreach (var e in removed) relationElements.Remove(e);
            return Reply.NoContent();
        }

        // body {"element_id": profile, "properties": {"item" or "package_label", "price": {currency: amount}, "quantity",
        // "promotion_label"}}; the price must be one of the resource's; 405 when the inventory holds too little
        JObject Buy(ServerCall call, JObject sent)
        {
            string profileId = (string)OwnProfile(call, (string)sent["element_id"])["id"];
            var properties = sent["properties"] as JObject;
            if (properties == null) throw ServerError.Invalid("properties", "Field 'properties' is required");
            string item = (string)properties["item"], package = (string)properties["package_label"];
            if (string.IsNullOrEmpty(item) == string.IsNullOrEmpty(package)) throw ServerError.Invalid("purchasable", "Either 'item' or 'package_label' is required");
            var resource = item != null ? Resource(item, "item", "Item", "Currency") : Resource(package, "item-package", "ItemPackage");
            long quantity = (long?)properties["quantity"] ?? 1;
            if (quantity <= 0) throw ServerError.Invalid("quantity", "Quantity must be positive");
            var price = properties["price"] as JObject;
            var prices = resource.SelectToken("content.price") as JArray;
            if (price == null || prices == null || !prices.Any(p => JToken.DeepEquals(p, price)))
                throw ServerError.Invalid("price", "The price is not one of the prices of " + resource["label"]);
            string promotion = (string)properties["promotion_label"];
            if (promotion != null) Resource(promotion, "promotion-package", "PromotionPackage");

            RemoveItems(profileId, Counts(price, quantity), null, "insufficient-funds");
            AddItems(profileId, item != null ? new Dictionary<string, long> { [item] = quantity } : AddedValues(resource.SelectToken("content.items"), quantity));
            return NewTransaction(call, profileId, "Transaction.Buy", new JObject
            {
                ["status"] = "success", ["purchasable_label"] = resource["label"], ["resource_type"] = resource["resource_type"],
                ["quantity"] = quantity, ["promotion_package_label"] = promotion, ["requested_price"] = price
            });
        }

        // if the profile in "element_id" has none yet
        JObject CreateInventory(ServerCall call, JObject sent)
        {
            string profileId = (string)OwnProfile(call, (string)sent["element_id"])["id"];
            if (inventories.ContainsKey(profileId + "/" + DefaultInventory))
                throw ServerError.NotAllowed("already-exists", "AlreadyExists", "Profile " + profileId + " has an inventory");
            Inventory(profileId, null);
            AddItems(profileId, Counts(sent.SelectToken("properties.items")));
            return InventoryJson(profileId, null);
        }
    }
}
