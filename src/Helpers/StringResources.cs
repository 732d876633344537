/*
 * Holds the app's user-facing Spanish texts as static properties with default values. Each
 * property has a public setter, so any code can replace a text at runtime, and every later reader
 * sees the new value. Nothing here is looked up per culture; the values are simply the initial
 * defaults.
 */
namespace lanvaNix.Helpers
{
    public static class StringResources
    {
        public static string Alerta { get; set; } = "Alerta";
        /// <summary>
        /// AzPushNotificationDelegate uses its own "Aviso" literal rather than this property, so
        /// changing this text does not retitle push notifications.
        /// </summary>
        public static string Aviso { get; set; } = "Aviso";
        public static string Aceptar { get; set; } = "Aceptar";
        public static string Cancelar { get; set; } = "Cancelar";
        /// <summary>
        /// The default includes a closing question mark but no opening "¿", unlike LogoutQuestion.
        /// </summary>
        public static string Confirme { get; set; } = "Confirme?";
        public static string Si { get; set; } = "Si";
        public static string No { get; set; } = "No";
        /// <summary>
        /// A general server-access failure message that asks the user to check the internet
        /// connection and retry.
        /// </summary>
        public static string NetworkErrorText { get; set; } = "Hubo un error accediendo al servidor, verifique su conexión a intenet y trate de nuevo.";
        public static string Seleccione { get; set; } = "Seleccione";
        public static string VerDetalle { get; set; } = "Ver Detalle";
        public static string PasswordReminderNeedsEmailText { get; set; } = "Debe especificar la cuenta y un correo donde enviar el recordatorio de contraseña.";
        public static string PasswordReminderEmailSentText { get; set; } = "Se ha enviado su solicitud de recordatorio, favor revisar su correo.";
        public static string PasswordReminderEmailErrorText { get; set; } = "No se pudo enviar su solicitud, favor intentar mas tarde.";
        /// <summary>
        /// Shown for a failed login; the text spells out the expected account code format with its
        /// leading zeros, so it should stay in step with what the login accepts.
        /// </summary>
        public static string BadPasswordText { get; set; } = "(recuerde que debe introducir su código completo incluyendo los '0' a la izquierda ej: XX-0000009), favor intentar nuevamente o solicitar un correo recordatorio de contraseña";
        public static string WrongUserOrPassword { get; set; } = "Usuario y clave inválida";
        /// <summary>
        /// CloseSession and LogoutText hold the same default text but are separate properties, so
        /// replacing one leaves the other unchanged.
        /// </summary>
        public static string CloseSession { get; set; } = "Cerrar Sesión";
        public static string ClearProfilePicture { get; set; } = "Limpiar Foto Perfil";
        public static string SetProfilePicture { get; set; } = "Agregar Foto Perfil";
        public static string ShowProfile { get; set; } = "Ver Cuenta";
        public static string ShowCarnet { get; set; } = "Ver Carnet";
        public static string LogoutText { get; set; } = "Cerrar Sesión";
        public static string LogoutQuestion { get; set; } = "¿Seguro que desea cerrar la sesión?";
        public static string SucursalRetiro { get; set; } = "Sucursal Retiro:";
        public static string NoPaquetesDisponibles { get; set; } = "No tiene paquetes disponibles.";
        /// <summary>
        /// Tells the user that a package needs a commercial invoice; RegistrarPostAlerta and the
        /// Post-Alerta texts below name the matching action.
        /// </summary>
        public static string PostAlertaRequerido { get; set; } = "Tienes un paquete en Miami que requiere factura comercial por aduanas.";
        public static string SesionRequerida { get; set; } = "Favor de iniciar sesión en la parte de configuración para acceder a sus paquetes.";
        public static string NoHaIniciadoSesion { get; set; } = "No ha iniciado sesión";
        /// <summary>
        /// Asks the user to pull the list to refresh when there is nothing to show.
        /// </summary>
        public static string NoData { get; set; } = "No hay data que despleguar, hale la lista para refrescar.";
        public static string Domicilio { get; set; } = "Domicilio";
        public static string RequestDomicliioQuestion { get; set; } = "Seguro que desea solicitar domicilio para estos paquetes?";
        public static string DomicilioRequestSent { get; set; } = "Solicitud de domiclio enviada con éxito.";
        /// <summary>
        /// Validation message requiring both the pounds and the FOB value before a rate is
        /// calculated.
        /// </summary>
        public static string CalculadoraLibrasRequerida { get; set; } = "Debe especificar las libras y el valor Fob de la mercancía.";
        public static string ValoresPuedenCambiar { get; set; } = "*Valores sujetos a cambios.";
        /// <summary>
        /// This fragment ends with no trailing space, so any code that places a value after it must
        /// add the spacing itself.
        /// </summary>
        public static string ValoresEn { get; set; } = "*Valores en";
        /// <summary>
        /// The closing fragment that starts with a comma; ValoresPuedenCambiar is the complete
        /// single-sentence alternative.
        /// </summary>
        public static string PuedenCambiar { get; set; } = ", sujetos a cambios.";
        public static string TrackingRequerido { get; set; } = "Debe especificar un número de tracking o url.";
        public static string CarrierNoSoportado { get; set; } = "El carier de esta pre-alerta no esta soportado para tracking aún.";
        /// <summary>
        /// Tells the user that Amazon tracking needs the full tracking link rather than a number.
        /// </summary>
        public static string TrackingNoEsPosible { get; set; } = "No se puede rastrear este paquete, por favor verifique el número y el carrier y trate nuevamente. Recuerde que para Amazon debe colocar el link de rastreo completo.";
        public static string DebeSeleccionarImagen { get; set; } = "Debe seleccionar una imgen de la factura.";
        public static string DebeSeleccionarArchivo { get; set; } = "Debe seleccionar un archivo válido.";
        public static string SeleccionarImagen { get; set; } = "Seleccionar Imagen";
        public static string TomarFoto { get; set; } = "Tomar Foto";
        public static string AdjuntarArchivo { get; set; } = "Adjuntar Archivo";
        /// <summary>
        /// These messages cover the pre-alert form checks: a FOB value above zero, a supplier and a
        /// content description.
        /// </summary>
        public static string ValorFOBMayorDeCero { get; set; } = "El valor FOB debe ser mayor de cero.";
        public static string ProveedorRequerido { get; set; } = "Debe especificar un proveedor.";
        public static string ContenidoRequerido { get; set; } = "Debe especificar el contenido.";
        /// <summary>
        /// Pre-Alerta and Post-Alerta each have their own confirmation question and success
        /// message.
        /// </summary>
        public static string EnviarPrealertaPregunta { get; set; } = "Seguro que desea enviar esta Pre-Alerta?";
        public static string EnviarPostalertaPregunta { get; set; } = "Seguro que desea enviar esta Post-Alerta?";
        public static string PrealertaEnviada { get; set; } = "Pre-Alerta enviada con éxito.";
        public static string PostalertaEnviada { get; set; } = "Post-Alerta enviada con éxito.";
        public static string RegistrarPostAlerta { get; set; } = "Registrar Post-Alerta";
    }
}
