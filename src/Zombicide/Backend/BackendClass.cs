/*
 * Maps the entity id to a class enumeration value once, at construction, through
 * ConstantsClasses.GetClassById.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend {
	public class BackendClass : BackendEntity, IClass {
		public BackendClass(IDictionary<string, object> source) : base(source) {
			this.Class = ConstantsClasses.GetClassById(this.Id);
		}

		public ConstantsClasses.Classes Class { get; private set; }
	}
}
