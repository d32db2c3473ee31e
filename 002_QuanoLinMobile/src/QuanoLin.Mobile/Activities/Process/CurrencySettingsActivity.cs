/*
 * Edits the currency and electricity-cost settings by binding views two ways to a
 * CurrencySettingViewModel through a UIBindingList. OnCreate builds the spinner and the bindings.
 * OnStart refreshes the views and registers the activity as the model's property listener, so
 * model changes come back through OnPropertyChanged on the UI thread. Spinner rows and the model's
 * currency key are matched by index into the provider's map, so the adapter and both binding
 * directions depend on that map enumerating in the same order. Saving copies the views to the
 * model, validates, checks connectivity and then runs the model's Save command with a fresh
 * cancellation token.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.Reports;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile 
{
  [Activity(Theme="@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
  public class CurrencySettingsActivity : FragmentActivityBase, IPropertyChangedListener 
	{
    public readonly Injectable<CurrencySettingViewModel> ViewModel = new Injectable<CurrencySettingViewModel>();

    public readonly Injectable<ICurrencyTextProvider> CurrencyTextProvider = new Injectable<ICurrencyTextProvider>();
    
    /// <summary>
    /// Each of these view properties runs FindViewById on every access, so they only resolve after
    /// SetContentView in OnCreate.
    /// </summary>
    public LinearLayout chooseCurrencyLayout => FindViewById<LinearLayout>(Resource.Id.chooseCurrencyLayout);

    public LinearLayout electricityCostLayout => FindViewById<LinearLayout>(Resource.Id.electricityCostLayout);

    public EditText txtElectricCost => FindViewById<EditText>(Resource.Id.txbElectricityCost);

    public TextView electricCostUnit => FindViewById<TextView>(Resource.Id.electricityCostUnit);

    public Spinner spChooseCurrency => FindViewById<Spinner>(Resource.Id.spChooseCurrency);

    public Button btnSave => FindViewById<Button>(Resource.Id.btnSave);
    
    private UIBindingList<CurrencySettingViewModel> m_bindingList;

    /// <summary>
    /// Set on the first OnStart so that later restarts skip the extra spinner subscription pass.
    /// </summary>
    private bool m_runOnce;

    /// <summary>
    /// Created on each save click and read by the IsSaving binding, so the wait popup can cancel
    /// the running save.
    /// </summary>
    private CancellationTokenSource m_cancelTokenSource;

    private IDisposable m_waitPopup;


    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      SetContentView(Resource.Layout.Activity_CurrencySettings);

      var bar =
        FindViewById<ImageView>(Resource.Id.currencySettingsAction_goBackImage);
      bar.Click += (o, e) => OnBackPressed();

      // setup binding list
      m_bindingList = ViewModel._.BindingList(this);
      
      // init currency spinner
      _InitCurrencySpinner();

      // setup binding list
      m_bindingList = ViewModel._.BindingList(this);

      m_bindingList.Binding(x => x.IsSaving)
        .ToUIElement(x =>
        {
          if (x)
          {
            // The returned handle is kept so that the popup can be closed when IsSaving turns
            // false.
            m_waitPopup = MessageBox.ShowWait(this, m_cancelTokenSource, Resources.GetText(Resource.String.Label_Saving));
          }
          else
          {
            // The null check makes a false value a no-op when no popup is open, including before
            // any save.
            if (m_waitPopup != null)
            {
              m_waitPopup.Dispose();
              m_waitPopup = null;
            }
          }
        })
        .Add();

      m_bindingList.Binding(x => x.Currency)
        .ToUIElement(val =>
        {
          // Selects the row at the key's index in the map. For example, with keys A, B, C and
          // Currency B, row 1 is selected, and it shows B's text because the adapter lists the map
          // values in the same order. A key not in the map gives index -1.
          spChooseCurrency.SetSelection(CurrencyTextProvider._.GetMap().Keys.ToList().IndexOf(val));
        })
        .ToModelProperty(x =>
        {
          // Reverses the mapping: row 2 gives the third key, and a position outside the key list
          // yields the key type's default.
          x.Value = CurrencyTextProvider._.GetMap().Keys.ElementAtOrDefault(spChooseCurrency.SelectedItemPosition);
        })
        .Add();

      m_bindingList.Binding(x => x.HasElectricitySection)
        .ToUIElement(val =>
        {
          electricityCostLayout.VisibleOrGone(val);
        })
        .Add();


      m_bindingList.Binding(x => x.CurrencySymbolOnKwhFormatted)
        .ToUIElement(val =>
        {
          electricCostUnit.Text = val;
        })
        .Add();


      m_bindingList.Binding(x => x.ElectricCost)
        .ToUIElement(val =>
        {
          txtElectricCost.Text = val;
        })
        .ToModelProperty(val =>
        {
          val.Value = txtElectricCost.Text;
        })
        .Add();

      // propagate initial value to UI
      ViewModel._.Currency.Pulse();

      _ListenUIEvents();

      btnSave.Click += _Handle_Save_Click;
    }

    protected override void OnStart()
    {
      base.OnStart();

      m_bindingList.RefreshUI();

      // activate listener model property changes
      m_bindingList.Model.PropertyChangedListener = this;

      // OnCreate already subscribed the spinners, and this second pass runs only once per activity
      // instance. The unsubscribe-then-subscribe in _ListenUIEvents keeps a spinner from getting
      // the handler twice.
      if (!m_runOnce)
      {
        m_runOnce = true;
        _ListenUIEvents();
      }
    }

    private void _ListenUIEvents()
    {
      var viewGroup = FindViewById<ViewGroup>(Android.Resource.Id.Content);

      // Every spinner under the content view pushes all view values to the model as soon as its
      // selection changes, not only on save.
      viewGroup.Descendants().OfType<Spinner>().Each(ctrl =>
        {
          ctrl.ItemSelected -= _PropagateUIChangesToModel;
          ctrl.ItemSelected += _PropagateUIChangesToModel;
        });
    }

    private void _InitCurrencySpinner()
    {
      // The spinner rows are the map's values in enumeration order, the same order in which the
      // Currency binding indexes the keys.
      var curSymbols = CurrencyTextProvider._.GetMap().Select(x => x.Value).ToList();

      var adapter = new ArrayAdapter(this, Resource.Layout.CustomSpinnerItem, curSymbols);
      adapter.SetDropDownViewResource(Resource.Layout.CustomSpinnerItem);
      spChooseCurrency.Adapter = adapter;
    }
      
    private void _Handle_Save_Click(object sender, EventArgs e)
    {
      // The views are copied to the model first so that validation sees what is on screen.
      m_bindingList.PropagateUIChangesToModel();

      ViewModel._.Validate();

      if (ViewModel._.AnyError())
      {
        // All error messages are shown together in one warning, with "\r\n" passed as the
        // separator.
        var errors = ViewModel._.Errors().Values.ToCommaSeparatedString("\r\n");
        ViewModel._.UserMessage.Show(errors, UserMessage.eIcon.Warning);

        return;
      }

      // The connectivity check comes after validation, so invalid input is reported even when
      // offline; when offline nothing is saved.
      if (!ConnectivityChecker.IsInternetReachable())
      {
        MessageBox.ShowWarning(this, Resources.GetText(Resource.String.Label_Offline), null);
        return;
      }

      m_cancelTokenSource = new CancellationTokenSource();
      ViewModel._.Save.Execute(m_cancelTokenSource.Token);
    }

    public void OnPropertyChanged(VwModel sender, string propertyName)
    {
      // Propagate all changes to UI
      // For example in one property change can disable an entire group of bindings 
      this.RunOnUiThreadIfRequired(() =>
      {
        // One property change can affect several bindings, so the binding list decides which views
        // to update.
        m_bindingList.PropagateModelChangesToUI(sender, propertyName);
      });

      // The change is also handed to MessageBoxHelper, which decides whether it shows a message.
      MessageBoxHelper.EventuallyShowMessage(MessageBox, this, sender, propertyName);
    }

    private void _PropagateUIChangesToModel(object sender, EventArgs e)
    {
      m_bindingList.PropagateUIChangesToModel();
    }
  }
}
