/*
 * A page where the logged-in driver records a new run or edits an existing one. The run is built
 * from a chosen bus and a chosen route, and the route is reached through a cascade of lists: route
 * group, then place of service, then route. Each level is loaded from Cls_Catalogos using the item
 * selected in the level above, so the levels must be filled in that order. The parameterless
 * constructor prepares a blank entry. The second constructor loads a stored record by key and
 * switches the buttons to edit mode. Errors while loading are swallowed, leaving lists empty or
 * unselected; errors while saving are shown in an alert.
 */
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_Marcas : ContentPage
    {
        /// <summary>
        /// Set to "Modificar" by the edit constructor, whatever argument it is given.
        /// </summary>
        public string strAccion;
        /// <summary>
        /// Key of the record being edited. It stays 0 on the new-entry page and is sent as the key
        /// on update.
        /// </summary>
        public int iPk_Marcas;

        public M_Marcas()
        {   
            InitializeComponent();
            CargarComboGrupo();
            CargarChofer();
            CargarComboBus();
            // A new entry starts at the current date and time. The edit path takes both from the
            // record instead.
            Dxdt_Hora.Time = DateTime.Now;
            Dxdt_Fecha.Date = DateTime.Now;
        }

        public M_Marcas(string strAccion, int iPk_Marca)
        {
            InitializeComponent();
            // The register button is hidden and the update button shown before loading, so the
            // page is in edit mode even if CargarDatos fails partway.
            this.strAccion = "Modificar";
            iPk_Marcas = iPk_Marca;
            Dxchk_Finalizada.IsVisible = true;
            Dxbtn_Actualizar.IsVisible = true;
            Dxbtn_Registro.IsVisible = false;
            CargarDatos(iPk_Marca);
            // The driver name comes from App.usuarioChofer, the logged-in driver, not from the
            // loaded record.
            CargarChofer();
        }

        private void Dxcmb_GrupoRuta_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking a group reloads the places. Any failure, such as no group being
                // selected, is ignored.
                CargarComboLugares();
            }
            catch 
            {
            }

        }

        private void Dxcmb_LugarServicio_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                CargarComboRutas();
            }
            catch 
            {
            }
        }

        //----------------------------------------METODOS----------------------------------------
        private void CargarComboGrupo()
        {
            try
            {
                Cls_Catalogos cOJ = new Cls_Catalogos();
                List<Obj_GrupoRutas> listGrupo = cOJ.Cat_GrupoRutasSel();
                Dxcmb_GrupoRuta.ItemsSource = listGrupo;
                Dxcmb_GrupoRuta.ValueMember = "iPk_GrupoRutas";
                Dxcmb_GrupoRuta.DisplayMember = "vc_GrupoRutas";
                // Index -1 leaves no group chosen, so the user must pick one before any places are
                // listed.
                Dxcmb_GrupoRuta.SelectedIndex = -1;
            }
            catch 
            {
            }
        }

        private void CargarComboLugares()
        {
            Cls_Catalogos cOJ = new Cls_Catalogos();
            // If no group is selected this cast yields null and the next line throws. There is no
            // try here, so the caller's catch decides the outcome: the selection handler ignores
            // it, while CargarDatos stops loading the rest of the record.
            Obj_GrupoRutas idGrupoRuta = (Obj_GrupoRutas)Dxcmb_GrupoRuta.SelectedItem;
            List<Obj_LugarServicio> listLugar = cOJ.Cat_LugarServicioSel(idGrupoRuta.iPk_GrupoRutas);
            Dxcmb_LugarServicio.ItemsSource = listLugar;
            Dxcmb_LugarServicio.ValueMember = "iPk_LugarServicio";
            Dxcmb_LugarServicio.DisplayMember = "vc_LugarServicio";
            Dxcmb_LugarServicio.SelectedIndex = -1;
        }

        private void CargarComboRutas()
        {
            try
            {
                Cls_Catalogos cOJ = new Cls_Catalogos();
                Obj_LugarServicio idLugarServicio = (Obj_LugarServicio)Dxcmb_LugarServicio.SelectedItem;
                // With no place selected this throws, and the catch leaves the route list as it
                // was.
                List<Obj_Rutas> listRutas = cOJ.Cat_RutasSel(idLugarServicio.iPk_LugarServicio);
                // An empty result empties the route list, so no route of another place is left.
                if (listRutas.Count >= 1)
                {
                    Dxcmb_Ruta.ItemsSource = listRutas;
                    Dxcmb_Ruta.ValueMember = "iPk_Ruta";
                    Dxcmb_Ruta.DisplayMember = "strCombo";
                    Dxcmb_Ruta.SelectedIndex = -1;

                }
                else
                {
                    Dxcmb_Ruta.ItemsSource = listRutas;
                }
            }
            catch
            {
            }

        }

        private void CargarChofer()
        {
            try
            {
                // Appends to the label's existing text rather than replacing it. If no driver is
                // logged in, the exception is swallowed and the label is unchanged.
                lb_Chofer.Text += " " + App.usuarioChofer.vc_Nombre + " " + App.usuarioChofer.vc_Apellidos;
            }
            catch
            {
            }
        }

        private void CargarComboBus()
        {
            try
            {
                Cls_Catalogos cOJ = new Cls_Catalogos();
                List<Obj_Buses> listBuses = cOJ.Cat_BusesSel();
                
                Dxcmb_Buses.ItemsSource = listBuses;
                Dxcmb_Buses.ValueMember = "iPk_Buses";
                Dxcmb_Buses.DisplayMember = "vc_ComboBuses";
                Dxcmb_Buses.SelectedIndex = -1;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Refills every list in cascade order and selects the entries matching the stored record.
        /// If IT_MarcasSelID yields no usable record, the first property read throws and the whole
        /// load is abandoned.
        /// </summary>
        private void CargarDatos(int iPk_Marcas)
        {
            try
            {
                Cls_Marcas cOJ = new Cls_Marcas();
                Obj_Marcas objMarcas = new Obj_Marcas();

                //Se llama el registro
                objMarcas = cOJ.IT_MarcasSelID(iPk_Marcas);
                //Carga informacion DateTime
                Dxdt_Hora.Time = objMarcas.dt_Hora;
                Dxdt_Fecha.Date = objMarcas.dt_FechaInicio;

                //SELECCION DE COMBO GRUPO
                CargarComboGrupo();
                List<Obj_GrupoRutas> objGrupoRuta = new List<Obj_GrupoRutas>();
                // Casting ItemsSource back to a list works because CargarComboGrupo assigned a
                // List. If that load failed and the source is null, Count throws and nothing
                // further is selected.
                objGrupoRuta = (List<Obj_GrupoRutas>)Dxcmb_GrupoRuta.ItemsSource;
                for (int i = 0; i < objGrupoRuta.Count; i++)
                {
                    if (objGrupoRuta[i].iPk_GrupoRutas == objMarcas.iPk_GrupoRutas)
                    {
                        Dxcmb_GrupoRuta.SelectedIndex = i;
                        // Setting i to Count ends the loop at the first match. For keys [3, 7, 9]
                        // and a stored group 7, index 1 is selected and i becomes 3. With no
                        // match, the index stays at -1.
                        i = objGrupoRuta.Count;
                    }
                }

                //SELECCIONAR LUGAR SERVICIO
                CargarComboLugares();
                List<Obj_LugarServicio> objLugarServicio = new List<Obj_LugarServicio>();
                objLugarServicio = (List<Obj_LugarServicio>)Dxcmb_LugarServicio.ItemsSource;
                for (int i = 0; i < objLugarServicio.Count; i++)
                {
                    if (objLugarServicio[i].iPk_LugarServicio == objMarcas.iPk_LugarServicio)
                    {
                        Dxcmb_LugarServicio.SelectedIndex = i;
                        i = objLugarServicio.Count;
                    }
                }

                //SELECCIONAR COMBO RUTA
                CargarComboRutas();
                List<Obj_Rutas> objRutas = new List<Obj_Rutas>();
                objRutas = (List<Obj_Rutas>)Dxcmb_Ruta.ItemsSource;
                for (int i = 0; i < objRutas.Count; i++)
                {
                    if (objRutas[i].iPk_Ruta == objMarcas.iFk_Ruta)
                    {
                        Dxcmb_Ruta.SelectedIndex = i;
                        i = objRutas.Count;
                    }
                }

                //SELECCIONAR BUSES
                CargarComboBus();
                List<Obj_Buses> objBuses = new List<Obj_Buses>();
                objBuses = (List<Obj_Buses>)Dxcmb_Buses.ItemsSource;
                for (int i = 0; i < objBuses.Count; i++)
                {
                    if (objBuses[i].iPk_Buses == objMarcas.iFk_Bus)
                    {
                        Dxcmb_Buses.SelectedIndex = i;
                        i = objBuses.Count;
                    }
                }

                //CHECK FINALIZACION MARCA
                Dxbtn_Registro.IsVisible = false;                
                // For an active run the checkbox is hidden but still holds the stored closing
                // flag, so an update resends that value. For an inactive run it is visible so the
                // driver can mark it closed.
                if (objMarcas.b_Activa)
                {
                    Dxchk_Finalizada.IsChecked = objMarcas.b_Cierre;
                    Dxchk_Finalizada.IsVisible = false;
                }
                else
                {
                    Dxchk_Finalizada.IsChecked = objMarcas.b_Cierre;
                    Dxchk_Finalizada.IsVisible = true;
                }
                Dxbtn_Actualizar.IsVisible = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves a new run from the selected route and bus. If either is not selected, reading its
        /// key throws and the driver is shown the error, so nothing is saved.
        /// </summary>
        private async void Dxbtn_Registro_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_Marcas cOJ = new Cls_Marcas();
                Obj_Marcas objMarcas = new Obj_Marcas();

                //RUTA
                Obj_Rutas objRuta = new Obj_Rutas();
                // Null when no route is selected. Reading its key below then throws and the
                // message is shown.
                objRuta = (Obj_Rutas)Dxcmb_Ruta.SelectedItem;

                //BUS
                Obj_Buses objBus = new Obj_Buses();
                objBus = (Obj_Buses)Dxcmb_Buses.SelectedItem;

                //CARGAR DATOS
                objMarcas.dt_FechaInicio = DateTime.Now;

                // The start date above is the current time, so the date and time pickers are not
                // read when inserting.
                objMarcas.iFk_Chofer = App.usuarioChofer.iPk_Chofer;
                objMarcas.iFk_Ruta = objRuta.iPk_Ruta;
                objMarcas.iFk_Bus = objBus.iPk_Buses;
                objMarcas.iPk_Marcas = cOJ.IT_MarcasIns(objMarcas);

                // Only a positive new key counts as success. Otherwise the page stays open with no
                // message.
                if (objMarcas.iPk_Marcas > 0)
                {
                    await DisplayAlert("Registro de Marca", "Registro Ingresado Correctamente", "OK");
                    Navigation.PopAsync();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Registro de Marca", ex.Message, "OK");
            }
        }

        private async void Dxbtn_Actualizar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The update takes the start date from the date picker and never reads the time
                // picker. Date.Value throws if no date is set, and the message is shown.
                Cls_Marcas cOJ = new Cls_Marcas();
                Obj_Marcas objMarcas = new Obj_Marcas();

                //RUTA
                Obj_Rutas objRuta = new Obj_Rutas();
                objRuta = (Obj_Rutas)Dxcmb_Ruta.SelectedItem;

                //BUS
                Obj_Buses objBus = new Obj_Buses();
                objBus = (Obj_Buses)Dxcmb_Buses.SelectedItem;

                //CARGAR DATOS
                objMarcas.dt_FechaInicio = Dxdt_Fecha.Date.Value;
                objMarcas.iFk_Chofer = App.usuarioChofer.iPk_Chofer;
                objMarcas.iFk_Ruta = objRuta.iPk_Ruta;
                objMarcas.iFk_Bus = objBus.iPk_Buses;
                // Uses the key stored by the edit constructor, so an update from the new-entry
                // page would send 0.
                objMarcas.iPk_Marcas = iPk_Marcas;
                // IsChecked is nullable, and Value throws if it holds no value.
                objMarcas.b_Cierre = Dxchk_Finalizada.IsChecked.Value;
                // Every update stamps the end time as now, whether or not the run is marked
                // closed.
                objMarcas.dt_FechaFinal = DateTime.Now;

                // A false result leaves the page open without any message.
                if (cOJ.IT_MarcasUpd(objMarcas))
                {
                    await DisplayAlert("Actualizar de Marca", "Registro Actualizado Correctamente", "OK");
                    Navigation.PopAsync();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Actualizar de Marca", ex.Message, "OK");
            }
        }
    }
}
