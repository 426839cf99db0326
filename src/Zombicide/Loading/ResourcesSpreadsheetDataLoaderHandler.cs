/*
 * Loads each named spreadsheet as a TextAsset from Resources under "DB/", parses its JSON text
 * into a list of objects and saves it in DownloadedSpreadsheetData under its name. The first
 * missing or unparsable sheet requests a project restart and stops without completing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Helpers;

namespace Selrolor.Zombicide.Loading {
	public class ResourcesSpreadsheetDataLoaderHandler : LoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField]
		private string[] names;

		#endregion



		#region Methods

		public void Dispose() {
			IsDone = false;
		}

		protected override void Execution() {
			foreach (var name in names) {
				try {
					string path = string.Format("DB/{0}", name);
					TextAsset asset = UnityEngine.Resources.Load<TextAsset>(path);
					if (asset == null) {
						// A missing asset becomes an exception so it takes the same restart path
						// as a parse error.
						throw new Exception(string.Format("Resources spreadsheet {{{0}}} is not found", name));
					}
					List<object> spreadsheet = JSONUtility.DeserializeMany(asset.text).ToList();
					ReadSpreadsheet(name, spreadsheet);
				} catch (Exception e) {
					ProjectRestarter.RequestRestart(e);
					return;
				}
			}
			Done();
		}

		private void ReadSpreadsheet(string spreadsheetLabel, List<object> spreadsheet) {
			FenvaLin.ResourcesManagement.DownloadedSpreadsheetData.SaveSpreadsheet(spreadsheetLabel, spreadsheet);
		}

		#endregion
		
	}
}
