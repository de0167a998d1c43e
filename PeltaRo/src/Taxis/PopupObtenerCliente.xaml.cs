/*
 * Popup that reads an employee identifier and a name, looks up the passenger record through the
 * catalog data layer, and reports the outcome through a task. Each appearance creates a new
 * completion source, so callers should read PopupClosedTask after showing the popup; the button
 * sets "Encontrado" or "No Encontrado" and then closes every open popup.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupObtenerCliente : PopupPage
    {
        public string strUPIEmpleado { get; set; }
        public string strNombre { get; set; }

        /// <summary>
        /// Reading this before the popup first appears fails, because the completion source is
        /// still null.
        /// </summary>
        public Task<string> PopupClosedTask
        {
            get
            {
                return taskCompletionSource.Task;
            }
        }

        public Obj_TA_Pasajeros Obj_TA_;
        private TaskCompletionSource<string> taskCompletionSource;
        #region Constructores

        public PopupObtenerCliente()
        {
            InitializeComponent();            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A completed source cannot be set again, so each appearance gets a new one.
            taskCompletionSource = new TaskCompletionSource<string>();
        }
        #endregion

        #region Metodos Eventos
        private void btn_Obtener_Clicked(object sender, EventArgs e)
        {
            try
            {
                strUPIEmpleado = Txt_Empleado.Text;
                strNombre = txt_Nombre.Text;

                Obj_TA_ = new Obj_TA_Pasajeros();
                Cls_Catalogos cls_Catalogos = new Cls_Catalogos();
                Obj_TA_ = cls_Catalogos.TA_PasajerosSelDORVETRA(strUPIEmpleado);

                // A key above zero counts as found; zero or below means no match.
                if (Obj_TA_.iPK_Pasajeros > 0)
                {
                    taskCompletionSource.SetResult("Encontrado");
                }
                else
                {
                    taskCompletionSource.SetResult("No Encontrado");
                }

                // The result is set before closing, and closing is not awaited.
                _ = PopupNavigation.Instance.PopAllAsync(true);


            }
            catch (Exception)
            {
                // The caller is answered on a failed lookup too, so it does not wait forever.
                taskCompletionSource.TrySetResult("No Encontrado");
                _ = PopupNavigation.Instance.PopAllAsync(true);
            }
        }

        #endregion
    }
}
