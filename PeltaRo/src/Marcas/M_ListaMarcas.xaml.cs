/*
 * Shows the current driver's route records ("Marcas") in a grid and lets the user create, edit,
 * finish or delete the selected record. The grid is reloaded from the data layer each time the
 * page appears, and again after a successful finish or delete. Creating and editing push an
 * M_Marcas page, and the list refreshes when navigation returns here. Each handler wraps its work
 * in an empty catch, so any exception ends the action with no message and the grid unchanged.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Marcas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class M_ListaMarcas : ContentPage
    {
        public M_ListaMarcas()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading here is what shows changes made on M_Marcas once it is popped and this
            // page appears again.
            CargarLista();
        }

        private void Dxbtn_Iniciar_Clicked(object sender, EventArgs e)
        {
            var pg = new M_Marcas();
            this.Navigation.PushAsync(pg);
           
        }
        void CargarLista() 
        {
            try
            {
                
                var objL = new CapaDatos.Cls_Marcas();
                // The rows are filtered by the logged-in driver's key. If App.usuarioChofer is
                // null, the exception is caught and the grid keeps its previous ItemsSource.
                var lista = objL.IT_MarcasSel(App.usuarioChofer.iPk_Chofer);
                Dxgv_MarcasLista.ItemsSource = lista;
            }
             catch 
            { }
        }

        private void Dxbtn_Modificar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no row selected, SelectedItem is null, so reading obj.iPk_Marcas throws.
                // The catch below absorbs it and no page opens.
                var obj = (CapaEntidad.Obj_Marcas)Dxgv_MarcasLista.SelectedItem;
                var pg = new M_Marcas("Modificar", obj.iPk_Marcas);
                pg.strAccion = "Modificar";
                this.Navigation.PushAsync(pg);
            }
            catch (Exception)
            {
            }
        }

        private async void Dxbtn_Finalizar_Clicked(object sender, EventArgs e)
        {
            try
            {
                var obj_M = (CapaEntidad.Obj_Marcas)Dxgv_MarcasLista.SelectedItem;
                // DisplayAlert returns true only when "SI" is tapped. "NO" leaves the record
                // untouched.
                bool answer = await DisplayAlert("Finalizar", "Finalizar la Ruta Seleccionada? " + obj_M.vc_CodRuta, "SI", "NO");
                if (answer)
                {
                    var obj = new CapaDatos.Cls_Marcas();
                    
                    // The list is reloaded only when the data layer reports success. A false
                    // result ends the action silently.
                    if (obj.IT_MarcasFInalizar(obj_M.iPk_Marcas))
                    {
                       await DisplayAlert("Finalizar", "Ruta Finalizada Correctamente", "OK");
                        CargarLista();
                    }
                        
               }

            }
            catch (Exception)
            {
            }
        }

        private async void Dxbtn_Eliminar_Clicked(object sender, EventArgs e)
        {
            try
            {
                var objL = new CapaDatos.Cls_Marcas();
                var obj_M = (CapaEntidad.Obj_Marcas)Dxgv_MarcasLista.SelectedItem;
                bool answer = await DisplayAlert("Eliminar Ruta", "¿Desea Eliminar la Ruta Seleccionada? #" + obj_M.iPk_Marcas + " " + obj_M.vc_CodRuta + " " + obj_M.vc_LugarServicio + " ", "SI", "NO");
                if (answer)
                {
                   // Deletion is blocked while any passengers are linked to the record. Passengers
                   // are checked before stops, so when both exist only the passenger message is
                   // shown.
                   var listaAsociados = objL.IT_MarcasAsociadosSel("Marcas",obj_M.iPk_Marcas);
                    if (listaAsociados.Count > 0)
                    {
                        await DisplayAlert("Eliminar RUTA", "NO se puede eliminar, tiene Pasajeros Registrados", "OK");

                    }
                    else
                    {
                        var listaParadas = objL.IT_MarcasParadaSel("Marcas",obj_M.iPk_Marcas);
                        if (listaParadas.Count > 0)
                        {
                            await DisplayAlert("Eliminar RUTA", "NO se puede eliminar, tiene Paradas Registradas", "OK");
                        }
                        else
                        {
                            // Reaching this line requires both the passenger list and the stop
                            // list to be empty.
                            if (objL.IT_MarcasDel(obj_M.iPk_Marcas))
                            {
                                await DisplayAlert("Eliminar RUTA", "Ruta Eliminada Correctamente", "OK");
                                CargarLista();
                            }
                        }
                    }
                    
               }
            }
            catch (Exception)
            {
            }
        }

    }
}
