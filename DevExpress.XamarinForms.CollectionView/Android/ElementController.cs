/*
 * Pairs a managed element of type T with a native Java object of type N and keeps the two in step.
 * UpdateElement is the entry point: it stops listening to the old element, stores the new one,
 * builds a fresh native object through CreateNativeElement followed by Initialize, and then
 * listens for PropertyChanged again. It listens only when the element is a BindableObject. Dispose
 * stops that listening.
 */
using System;
using System.ComponentModel;
using Java.Lang;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.CollectionView.Android {
    abstract class ElementController<T, N> : IDisposable where T : class where N : Java.Lang.Object {
        bool isDisposed;
        T element;
        N nativeElement;
        BindableObject bindableObject;

        public T Element => element;
        public N NativeElement => nativeElement;
        protected abstract N CreateNativeElement();
        protected abstract void ElementPropertyChanged(object sender, PropertyChangedEventArgs e);

        protected virtual void Initialize() { }
        void DisposeNativeElement() {
        }
        void UpdateNativeElement() {
            DisposeNativeElement();
            if (element != null) {
                nativeElement = CreateNativeElement();
                Initialize();
            }
        }
        protected virtual void SubscribeEvents() {
            if (bindableObject != null)
                bindableObject.PropertyChanged += ElementPropertyChanged;
        }
        protected virtual void UnsubscribeEvents() {
            if (bindableObject != null)
                bindableObject.PropertyChanged -= ElementPropertyChanged;
        }
        /// <summary>
        /// Passing the current element again changes nothing and returns the existing native
        /// object. Passing null skips creation, so Initialize only ever runs with a non-null
        /// element.
        /// </summary>
        public N UpdateElement(T value) {
            if (element != value) {
                // The old handler is removed before bindableObject is overwritten, because
                // UnsubscribeEvents reads that field to find the object to detach from.
                UnsubscribeEvents();
                this.element = value;
                this.bindableObject = this.element as BindableObject;
                UpdateNativeElement();
                SubscribeEvents();
            }
            return NativeElement;
        }
        public virtual void Dispose() {
            this.isDisposed = true;
            UnsubscribeEvents();
            DisposeNativeElement();
        }
    }
}
