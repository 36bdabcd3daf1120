/*
 * Wraps one ViewSupportedLoad with an editable selection flag and raises Changed whenever the flag
 * is assigned, so an owning list can track which loads a template includes.
 */
using System;
using System.Diagnostics;
using Quest.Shared.Collections.ChangeControl;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
	public sealed class CustomLoadEdit : IChangeable
	{
		/// <summary>
		/// Событие возникающее при изменении
		/// </summary>
		public event EventHandler Changed;

		private void OnChanged()
		{
			EventHandler handler = Changed;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ViewSupportedLoad m_load;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_selected;

		public CustomLoadEdit(ViewSupportedLoad load)
		{
			// The load is required because Name and Load read through it without null checks.
			if (load == null) throw new ArgumentNullException("load");
			m_load = load;
			m_selected = false;
		}

		public ViewSupportedLoad Load
		{
			[DebuggerStepThrough] get { return m_load; }
		}

		public bool Selected
		{
			[DebuggerStepThrough] get { return m_selected; }
			[DebuggerStepThrough]
			set
			{
				// Changed fires on every assignment, even when the new value equals the old one.
				m_selected = value;
				OnChanged();
			}
		}

		public string Name
		{
			[DebuggerStepThrough] get { return m_load.Name; }
		}
	}
}
