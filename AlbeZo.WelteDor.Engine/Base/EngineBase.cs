/*
 * An abstract base type with no members or state, meant only to be derived from.
 */
using System.Windows.Forms;
using AlbeZo.WelteDor.Library.Enumerations;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace AlbeZo.WelteDor.Engine.Base {
	/// <summary>
	/// The EngineBase class.
	/// </summary>
	public abstract class EngineBase {
		/// <summary>
		/// Protected, so only subclasses can call it; it does no work.
		/// </summary>
		protected EngineBase() {
		}
	}
}
