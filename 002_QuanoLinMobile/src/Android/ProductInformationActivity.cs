/*
 * Shows a product location form with a nickname field, four selection buttons and an address
 * field. OnCreate binds each view, sets its starting text and attaches its click handler. Each
 * selection button shows the same generic continue message. Save joins the current texts into a
 * message box and neither sends nor stores them.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile
{
    [Activity(
        Theme = "@style/Theme.Default",
        Label = "ProductInformationActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ProductInformationActivity : QuanoLin.Mobile.Infrastructure.FragmentActivityBase
    {
        private EditText m_txtNickname;
        /// <summary>
        /// Country and the administrative levels are buttons rather than edit fields, so their
        /// value is whatever Text holds; save reads that text.
        /// </summary>
        private Button m_btnCountry;
        private Button m_btnFirstAdminLevel;
        private Button m_btnSecondAdminLevel;
        private Button m_btnCity;
        private EditText m_txtAddress;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Unlike the profile screen, this activity has no gateway-id check before inflating
            // its layout.
            SetContentView(Resource.Layout.layout_product_information);

            var linMain = FindViewById<LinearLayout>(Resource.Id.lin_main);
            FontManager.SetTypefaceRecursive(linMain);

            m_txtNickname = FindViewById<EditText>(Resource.Id.txt_product_information_nickname);
            m_txtNickname.Text = "";

            m_btnCountry = FindViewById<Button>(Resource.Id.btn_product_information_country);
            m_btnCountry.Text = "Country";
            m_btnCountry.Click += _Handle_ButtonCountry_Click;

            m_btnFirstAdminLevel = FindViewById<Button>(Resource.Id.btn_product_information_admin_level_first);
            m_btnFirstAdminLevel.Text = "Beijing";
            m_btnFirstAdminLevel.Click += _Handle_ButtonFirstAdminLevel_Click;

            m_btnSecondAdminLevel = FindViewById<Button>(Resource.Id.btn_product_information_admin_level_second);
            m_btnSecondAdminLevel.Text = "Doe";
            m_btnSecondAdminLevel.Click += _Handle_ButtonSecondAdminLevel;

            m_btnCity = FindViewById<Button>(Resource.Id.btn_product_information_city);
            m_btnCity.Text = "City";
            m_btnCity.Click += _Handle_ButtonCity_Click;

            m_txtAddress = FindViewById<EditText>(Resource.Id.txt_product_information_address);
            m_txtAddress.Text = "";

            var btnSave = FindViewById<Button>(Resource.Id.btn_product_information_save);
            btnSave.Click += _Handle_ButtonSave_Click;
        }

        /// <summary>
        /// Builds one line per field in on-screen order, each ending in "\n", so six fields give
        /// six lines with a trailing newline. An empty nickname still yields an empty first line.
        /// The buttons contribute the text set in OnCreate, because no handler here changes it.
        /// </summary>
        private void _Handle_ButtonSave_Click(object sender, EventArgs e)
        {
            string data = "";
            data += m_txtNickname.Text + "\n";
            data += m_btnCountry.Text + "\n";
            data += m_btnFirstAdminLevel.Text + "\n";
            data += m_btnSecondAdminLevel.Text + "\n";
            data += m_btnCity.Text + "\n";
            data += m_txtAddress.Text + "\n";

            MessageBox.ShowInfo(this, data, null);
        }

        /// <summary>
        /// The four selection handlers are identical: each only shows the wizard continue message
        /// and leaves its button's text unchanged.
        /// </summary>
        private void _Handle_ButtonCity_Click(object sender, EventArgs e)
        {
            MessageBox.ShowInfo(this, Resources.GetString(Resource.String.wizard_generic_action_continue_msg), null);
        }

        private void _Handle_ButtonSecondAdminLevel(object sender, EventArgs e)
        {
            MessageBox.ShowInfo(this, Resources.GetString(Resource.String.wizard_generic_action_continue_msg), null);
        }

        private void _Handle_ButtonFirstAdminLevel_Click(object sender, EventArgs e)
        {
            MessageBox.ShowInfo(this, Resources.GetString(Resource.String.wizard_generic_action_continue_msg), null);
        }

        private void _Handle_ButtonCountry_Click(object sender, EventArgs e)
        {
            MessageBox.ShowInfo(this, Resources.GetString(Resource.String.wizard_generic_action_continue_msg), null);
        }
    }

}
