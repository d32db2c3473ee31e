using System;
using System.Linq;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using QuanoLin.Mobile.Infrastructure;
using Android.Support.V4.App;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Reflection;
using UtilsLite.Threading;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
	/// <summary>
	/// Provides the base class for all wizard steps, setting up the model and automatic data binding
	/// </summary>
	public abstract class WizStepFragmentBase : FragmentBase, IWizStepFragment, IPropertyChangedListener
	{
		private bool m_runOnce;
		private readonly WizStepModel m_model;

		protected WizStepFragmentBase()
		{
			// Il controllo serve per evitare che dopo la chiusura dell'app, gia' chiusa, nel 
			// callback OnCloseCommand(), venga istanziato un nuovo WiFiConfigWizard.
			// Devo aggiungerlo ovunque dove utilizzo il WiFiConfigWizard.
			if (WiFiConfigWizard.Current == null) { return; }

			var modelProperty = 
				ReflectionHelper
				.Properties(GetType(), x => x.Name == "Model")
				.First();

			m_model = WiFiConfigWizard.Current.CurrentOrStartStep.Model;
			modelProperty.Setter(this, m_model);
		}

		#region OnStart() / OnStop()

		public override void OnStart()
		{
			base.OnStart();

			var uiBindingList = ((IUIBindingListHolder)this).UIBindingList;

			// Forza il recupero dei dati dal modello e la loro visualizzazione...
			uiBindingList.RefreshUI();

			// Ascolta le notifiche di cambiamento delle proprieta' nel modello
			uiBindingList.Model.PropertyChangedListener = this;

			// PATCH: occorre farlo qui, dopo che e' stata creata la view ed il linkToUI dei 
			// controlli, altrimenti i controlli non sono ancora agganciati.
			if (!m_runOnce)
			{
				m_runOnce = true;
				_ListenUIEvents();
			}
		}

		public override void OnStop()
		{
			base.OnStop();

			var uiBindingList = ((IUIBindingListHolder)this).UIBindingList;

			// Disabilita l'ascolto delle notifiche di validazione nel modello...
			uiBindingList.Model.PropertyChangedListener = null;
		}

		#endregion

		#region IPropertyChangedListener methods

		public void OnPropertyChanged(VwModel sender, string propertyName)
		{
			var activity = Activity;

			if (activity == null) { return; }

			if (!ThreadHelper.IsOnMainThread)
			{
				activity.RunOnUiThreadIfRequired(() => OnPropertyChanged(sender, propertyName));
				return;
			}

			try
			{
				EventuallyShowMessage(sender, propertyName);

				((IUIBindingListHolder)this).UIBindingList.PropagateModelChangesToUI(sender, propertyName);

				// Qui va aggiunta la prima chiamata che deve effettuare la derivata, visto che non e' chiamabile
				// l'ordinario base.OnPropertyChanged.

				_SafeOnPropertyChanged(sender, propertyName);
			}
			catch (Exception ex)
			{
				ExceptionManager.Manage(ex);
			}
		}

		#endregion

		public void EventuallyShowMessage(VwModel model, string propertyName)
		{
			// Problem: the wizard isn't a modal dialog and the user can navigate between steps. 
			// In this case, we can't avoid to navigate if the message is shown.
			// Actually, the WizStepModel class ends with the network checks and only some of them
			// can show a message that the user can dismiss. For example, the AuthenticationStep
			// calls the PerformRestoreLogin method that raise a PropertyChanged (for NetworkState.Error)
			// and this method causes the MessageBoxHelper.EventuallyShowMessage call. 
			// Moreover, this message will be postponed until the user navigates to that step: 
			// in this way the user can navigate to another step while the message box is missing.
			MessageBoxHelper.EventuallyShowMessage(MessageBox, Activity, model, propertyName);
		}

		/// <summary>
		/// Effettua le operazioni associate ad una notifica di cambiamenti nel modello, compresi i cambiamenti di 
		/// stato. L'implementazione predefinita non fa nulla.
		/// </summary>
		protected virtual void _SafeOnPropertyChanged(VwModel sender, string propertyName)
		{
		}

		#region _ListenUIEvents()/_PropagateUIChangesToModel()

		private void _ListenUIEvents()
		{
			var descendants =
				((Android.App.Activity)Activity)
				.FindViewById<Android.Views.ViewGroup>(Android.Resource.Id.Content)
				.Descendants(false);

			descendants.OfType<Android.Widget.EditText>()
				.Each(ctrl =>
				{
					ctrl.TextChanged -= _PropagateUIChangesToModel;
					ctrl.TextChanged += _PropagateUIChangesToModel;
				});

			descendants.OfType<Android.Widget.Spinner>()
				.Each(ctrl =>
				{
					ctrl.ItemSelected -= _PropagateUIChangesToModel;
					ctrl.ItemSelected += _PropagateUIChangesToModel;
				});

			descendants.OfType<Android.Widget.CompoundButton>()
				.Each(ctrl =>
				{
					ctrl.CheckedChange -= _PropagateUIChangesToModel;
					ctrl.CheckedChange += _PropagateUIChangesToModel;
				});
		}

		private void _PropagateUIChangesToModel(object sender, EventArgs e)
		{
			var uiBindingList = ((IUIBindingListHolder)this).UIBindingList;

			uiBindingList.PropagateUIChangesToModel();

			// Attiva il processo di validazione per notificare subito al modello i cambiamenti...
			uiBindingList.Model.Validate();
		}

		#endregion

		#region IWizStepFragment methods

		Fragment IWizStepFragment.TheFragment
		{
			get { return this; }
		}

		public bool HasModel(WizStepModel model)
		{
			return ReferenceEquals(m_model, model);
		}

		public virtual bool IsProductRegistrationStep
		{
			get { return false; }
		}

		#endregion
	}
}
