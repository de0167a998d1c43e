/*
 * Chat view model that talks to a SignalR hub. Connect builds the connection from the
 * PELTARO_CHATHUB variable, registers the ReceiveMessage handler, starts the connection and
 * publishes its id in App.UserConectID. The two send commands go through Send, which does nothing
 * until Connect has set IsConnected. Incoming messages, status lines and errors all end up in
 * Messages through AddMessage on the main thread. Disconnect stops and disposes the connection and
 * clears the id.
 */
using Microsoft.AspNetCore.SignalR.Client;
using PeltaRo.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PeltaRo.ViewModels
{
    /// <summary>
    /// Chat through the SignalR hub whose address is the setting PELTARO_CHATHUB: messages to
    /// everyone or to one connection. The hub calls ReceiveMessage(user, message) on each client.
    /// </summary>
    public class MainViewChats : INotifyPropertyChanged
    {
        HubConnection hubConnection;
        string name, message, messageUser, messageUserID;
        bool isConnected;

        public MainViewChats()
        {
            ConnectCommand = new Command(async () => await Connect());
            DisconnectCommand = new Command(async () => await Disconnect());
            // The arguments are passed in the hub method's parameter order: (user, message) here
            // and (connectionId, user, message) below. Each send clears only its own text box.
            SendMessageCommand = new Command(async () => await Send("SendMessage", () => Message = "", Name, Message));
            SendMessageUserCommand = new Command(async () => await Send("SendMessageUser", () => MessageUser = "", MessageUserID, Name, MessageUser));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<MessageModel> Messages { get; } = new ObservableCollection<MessageModel>();
        public Command ConnectCommand { get; }
        public Command DisconnectCommand { get; }
        public Command SendMessageCommand { get; }
        public Command SendMessageUserCommand { get; }

        public string Name { get => name; set => Set(ref name, value); }
        public string Message { get => message; set => Set(ref message, value); }
        public string MessageUser { get => messageUser; set => Set(ref messageUser, value); }
        public string MessageUserID { get => messageUserID; set => Set(ref messageUserID, value); }
        public bool IsConnected { get => isConnected; set => Set(ref isConnected, value); }

        async Task Connect()
        {
            string url = Environment.GetEnvironmentVariable("PELTARO_CHATHUB");
            // Both values are checked before building a connection; when both are missing, the
            // missing-address notice wins.
            if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(url))
            {
                AddMessage(null, string.IsNullOrEmpty(url) ? "No hay dirección del chat (PELTARO_CHATHUB)" : "Indique su nombre", true);
                return;
            }
            try
            {
                hubConnection = new HubConnectionBuilder().WithUrl(url).Build();
                // The handler is registered before StartAsync, so no message that arrives right
                // after the start is lost.
                hubConnection.On<string, string>("ReceiveMessage", (user, text) => AddMessage(user, text, false));
                await hubConnection.StartAsync();
                // The id is read only after StartAsync, when the connection has one; another user
                // needs it to send to this client.
                App.UserConectID = hubConnection.ConnectionId;
                IsConnected = true;
                AddMessage(null, Name + " conectado, ID: " + App.UserConectID, true);
            }
            catch (Exception ex)
            {
                AddMessage(null, "Error al conectar: " + ex.Message, true);
            }
        }

        async Task Disconnect()
        {
            if (hubConnection == null)
                return;
            await hubConnection.StopAsync();
            await hubConnection.DisposeAsync();
            hubConnection = null;
            App.UserConectID = null;
            IsConnected = false;
            AddMessage(null, Name + " desconectado", true);
        }

        /// <summary>
        /// Calls a hub method; the text box is cleared once the hub has taken the message.
        /// </summary>
        async Task Send(string method, Action sent, params object[] args)
        {
            // While disconnected a send is dropped without any notice in Messages.
            if (!IsConnected)
                return;
            try
            {
                await hubConnection.InvokeCoreAsync(method, args);
                // The box is cleared only after the hub call completes, so a failed send keeps the
                // text for another try.
                sent();
            }
            catch (Exception ex)
            {
                AddMessage(null, "Error al enviar: " + ex.Message, true);
            }
        }

        void AddMessage(string user, string text, bool isSystem)
        {
            // Hub callbacks can arrive off the UI thread, hence the main-thread dispatch. A
            // message counts as one's own whenever the sender name equals Name, so a different
            // user with the same name is shown as one's own.
            Device.BeginInvokeOnMainThread(() => Messages.Add(new MessageModel { User = user, Message = text, IsSystemMessage = isSystem, IsOwnMessage = !isSystem && user == Name }));
        }

        void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // PropertyChanged is raised on every set, even when the value is unchanged.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
