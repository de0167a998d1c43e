/*
 * Shows and sends the chat messages of the signed-in passenger's or driver's active service.
 * OnAppearing calls ObtenerServicioActivo, which loads the user's services into lstObjSer, then
 * loads the chat and starts a 30-second timer. Each tick reloads the chat through ActualizarChat
 * on the main thread, and OnDisappearing stops the timer. Every load and send uses only the first
 * entry of lstObjSer, so a service must be loaded before the chat works.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Timers;
using PeltaRo.CapaDatos;
using PeltaRo.CapaEntidad;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PeltaRo.Taxis {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TA_ChatSQL : ContentPage {
        /// <summary>
        /// Created again by each StartTimerChat call, and its Elapsed event runs off the UI thread.
        /// </summary>
        System.Timers.Timer _timerchat;
        ObservableCollection<Obj_TA_Chats> _messages;
        /// <summary>
        /// Only index 0 is used. It is replaced on each appearance and stays empty when no active
        /// service is found.
        /// </summary>
        public List<Obj_TA_Servicios> lstObjSer = new List<Obj_TA_Servicios>();

        public ObservableCollection<Obj_TA_Chats> Messages {
            get => _messages;
            set {
                
                _messages = value;
                
            }
        }
        public TA_ChatSQL() {
            InitializeComponent();
        }

        protected override void OnAppearing() {
            base.OnAppearing();

            ObtenerServicioActivo();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // OnAppearing starts the refresh again.
            _timerchat?.Stop();
        }

        public void ObtenerServicioActivo() {
            try {
                Cls_TA_Servicios controlCls_TA_Servicios = new Cls_TA_Servicios();
                // Resetting first means a failed lookup leaves an empty list rather than the
                // services from an earlier appearance.
                lstObjSer = new List<Obj_TA_Servicios>();
                // A set usuarioCliente means the user is a passenger; otherwise the driver path is
                // taken.
                if(App.usuarioCliente != null) {
                    lstObjSer = controlCls_TA_Servicios.TA_ServiciosSelChatCliente(App.usuarioCliente.iPK_Pasajeros);
                    if (lstObjSer.Count > 0) {
                        ActualizarChat();
                        StartTimerChat();
                    } else {
                        DisplayAlert("CHAT SERVICIO ACTIVO", "No hay SERVICIOS ACTIVOS EN ESTE MOMENTO", "Aceptar");
                    }
                } else {
                    lstObjSer = controlCls_TA_Servicios.TA_ServiciosSelChatChofer(App.usuarioChofer.iPk_Chofer);
                    if (lstObjSer.Count > 0) {
                        ActualizarChat();
                        StartTimerChat();
                    } else {
                        DisplayAlert("CHAT SERVICIO ACTIVO", "No hay SERVICIOS ACTIVOS EN ESTE MOMENTO", "Aceptar");
                    }
                }
                
            } catch(Exception e) {

            }
        }

        public void StartTimerChat() {
            // Unsubscribing and stopping the old timer keeps two timers from refreshing at once
            // when the page appears again.
            if (_timerchat != null) {
                _timerchat.Stop();
                _timerchat.Elapsed -= TTickChat;
            }
            _timerchat = new System.Timers.Timer();
            // 30000 ms is 30 seconds between refreshes.
            _timerchat.Interval = 30000;
            _timerchat.Elapsed += TTickChat;
            _timerchat.Start();
        }

        void TTickChat(object sender, EventArgs e) {
            try {
                // ListView updates must run on the main thread, so the reload is marshalled there.
                Device.BeginInvokeOnMainThread(() => {
                    ActualizarChat();
                });
            } catch(Exception exc) {
            }
        }

        void ActualizarChat() {
            try {
                Cls_TA_Chats controlCls_TA_Chats = new Cls_TA_Chats();
                // With no loaded service, nothing is fetched and the list keeps its current items.
                if (lstObjSer.Count > 0) {
                    // The whole collection is replaced on each refresh, not appended to.
                    Messages = controlCls_TA_Chats.TA_ChatsSel("ID Servicio", lstObjSer[0].iPk_Servicio);
                    lv_Chats.ItemsSource = Messages;
                }
            } catch (Exception e) {
            }
        }

        void btn_Enviar_Clicked(System.Object sender, System.EventArgs e) {
            try {
                Obj_TA_Chats  ObjChat = new Obj_TA_Chats();
                Cls_TA_Chats controlCls_TA_Chats = new Cls_TA_Chats();
                // A passenger writes to the service's iPk_Usuario, and a driver writes to its
                // iFk_Pasajero.
                if(App.usuarioCliente != null) {
                    ObjChat.b_Cliente = true;
                    ObjChat.b_Chofer = false;
                    ObjChat.iFk_UsuarioOrigen = App.usuarioCliente.iPK_Pasajeros;
                    ObjChat.iFk_UsuarioFinal = lstObjSer[0].iPk_Usuario;
                } else {
                    ObjChat.b_Cliente = false;
                    ObjChat.b_Chofer = true;
                    ObjChat.iFk_UsuarioOrigen = App.usuarioChofer.iPk_Chofer;
                    ObjChat.iFk_UsuarioFinal = lstObjSer[0].iFk_Pasajero;
                }
                ObjChat.vc_Mensaje = txt_Mensaje.Text;
                ObjChat.iFk_Servicio = lstObjSer[0].iPk_Servicio;
                // A false result is turned into an exception so that it reaches the alert below.
                if (!controlCls_TA_Chats.EnviarMensaje(ObjChat))
                    throw new Exception("ERROR al Enviar el Mensaje");
                // Reloading right after sending shows the new message without waiting for the next
                // tick.
                Messages = controlCls_TA_Chats.TA_ChatsSel("ID Servicio", lstObjSer[0].iPk_Servicio);
                lv_Chats.ItemsSource = Messages;
                // The text box is cleared only after a successful send, so the typed text is kept
                // when an error alert is shown.
                txt_Mensaje.Text = "";
            } catch (Exception d) {
                DisplayAlert("CHAT SERVICIO ACTIVO", d.Message, "Aceptar");
            }
        }
    }
}
