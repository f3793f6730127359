using System;
using System.IO;
using obveza.Print;

namespace beltatra.Common.UI {
	/// <summary>Выполняет печать и предпросмотр печати.</summary>
	public static class BeltatraPrint {
		#region Fields

		/// <summary>
		/// Created on the first print or preview and reused for every later call.
		/// </summary>
		private static PrintEngine PrintEngine;

		#endregion

		#region Public static methods

		/// <summary>Выполняет печать</summary>
		/// <param name="rptFileName">Название отчета печати</param>
		/// <param name="selectFragment">Если true то отчет будет печатать только выбранные
		/// фрагменты, если false будут печататься все фрагменты.</param>
		public static void print(string rptFileName, bool selectFragment) {
			// User options are read afresh on each call.
			errorsPerformCall(() => getInstance().print(rptFileName, selectFragment, Usr.BeltatraUsr.Options));
		}

		/// <summary>Выполняет предварительный просмотр печати</summary>
		/// <param name="rptFileName">Название отчета печати</param>
		/// <param name="selectFragment">Если true то отчет будет печатать только выбранные
		/// фрагменты, если false будут печататься все фрагменты.</param> 
		public static void preview(string rptFileName, bool selectFragment) {
			errorsPerformCall(() => getInstance().preview(rptFileName, selectFragment, Usr.BeltatraUsr.Options));
		}

		#endregion

		#region Private static methods

		private static PrintEngine getInstance() {
			if (PrintEngine == null) {
				// Uses the common temp directory and the file PrnPrm\prnprm.cfg under the config
				// directory.
				PrintEngine = new PrintEngine(
					Cfg.Helpers.Directories.Common.Tmp,
					Path.Combine(Cfg.Helpers.Directories.Common.Cfg, "PrnPrm", "prnprm.cfg"),
					Common.UI.Properties.Resources.beltatraCommFullProjectCaption,
					new DialogWrapper(),
					true
					);
			}
			return PrintEngine;
		}

		/// <summary>
		/// Errors are shown to the user and not passed on to the caller. The PrintingException
		/// handler must stay before the general one, because C# rejects the reverse order.
		/// </summary>
		private static void errorsPerformCall(InstanceMethod instanceMethod) {
			try {
				//Выполняем вызов метода экземпляра PrintEngine
				instanceMethod();
			} catch (PrintingException exc) {
				ErrorBox.Show(exc, Common.UI.Properties.Resources.beltatraCommPrintCaption);
			} catch (Exception exc) {
				ErrorBox.Show(exc, Common.UI.Properties.Resources.beltatraCommPrintCaption, true);
			}
		}

		#endregion

		#region Nested types

		private delegate void InstanceMethod();

		#endregion
	}
}
