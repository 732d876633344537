/*
 * Keeps a local Realm database of company content and the signed-in customer's shipments in step
 * with a remote sync service, and exposes that data as live, ordered queries. One SystemInfo
 * record holds login state, company feature flags and cached counters, and the UI binds to it.
 * SyncDataAsync first refreshes company-wide data such as branches, banners, news and products. If
 * a user is logged in, it then replaces the courier shipments, packages and status history, and
 * recomputes the counters. Login, logout and the remote lookups all use the session token stored
 * on that same SystemInfo record.
 */
using lanvaNix.Helpers;
using lanvaNix.Interfaces;
using lanvaNix.Models;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Prism.Events;
using Realms;
using Shiny;
using Shiny.Jobs;
using Shiny.Notifications;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace lanvaNix.Services
{
    public class CourierService : LanvaNixService
    {
        /// <summary>
        /// Realm instance opened once in the constructor and reused by every method; writes to it
        /// must run inside db.Write.
        /// </summary>
        Realm db;
        /// <summary>
        /// The single persisted SystemInfo row; returned by SysInfo and mutated in place by sync,
        /// login and logout.
        /// </summary>
        SystemInfo sysInfo;
        private readonly IEventAggregator eventAggregator;
        private readonly INotificationManager notificationManager;
        ISyncService syncService { get; }

        /// <summary>
        /// Opens the database at a fixed schema version. If opening throws, the error is reported,
        /// the database file is deleted and opened again, so every cached record is lost and must
        /// be re-synced.
        /// </summary>
        Realm GetRealm()
        {
            var config = new RealmConfiguration
            {
                SchemaVersion = 34
            };

            Realm realm;

            try
            {
                realm = Realm.GetInstance(config);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Realm.DeleteRealm(config);
                realm = Realm.GetInstance(config);
            }

            if (realm == null)
            {
                throw new Exception("No se pudo abrir la base de datos.");
            }

            return realm;
        }

        /// <summary>
        /// Loads the existing SystemInfo or, on first run, creates one seeded from appInfo with
        /// every sync timestamp set to DateTimeOffset.MinValue ticks, which is 0.
        /// </summary>
        public CourierService(ISyncService syncService,IAppInfo appInfo, IEventAggregator eventAggregator, INotificationManager notificationManager)
        {
            this.syncService = syncService;
            this.eventAggregator = eventAggregator;
            this.notificationManager = notificationManager;

            db = GetRealm();
            sysInfo = db.All<SystemInfo>().FirstOrDefault();


            if (sysInfo == null)
            {
                sysInfo = new SystemInfo()
                {
                    EmpresaID = appInfo.EmpresaID,
                    Nombre = appInfo.Nombre,
                    IsLogged = false,
                    MenuImageUrl = string.Empty,                    
                    LastSync = DateTimeOffset.MinValue.Ticks.ToString(),
                    LastCourierSync = DateTimeOffset.MinValue.Ticks.ToString(),
                    LastRetenidoWarning = DateTimeOffset.MinValue.Ticks.ToString(),
                    HasPointsModule = false,
                    HasPreguntas = true,
                    HasAutobuses = false,
                    LasCourrierSyncTime = DateTimeOffset.MinValue
                };

                // The object is not yet managed by Realm here, so its fields can be set without a
                // write transaction before it is added below.
                SetLoggedOutValues();

                db.Write(() => db.Add(sysInfo, update: false));
            }
        }

        /// <summary>
        /// Guards against overlapping syncs: SyncDataAsync and ForceRefresh both return immediately
        /// while a sync is in progress.
        /// </summary>
        bool isWorking = false;


        public SystemInfo SysInfo => sysInfo;

        /// <summary>
        /// Resets user fields to a signed-out state and copies the current account into
        /// OldUserAccount, so SetLoggedIn can later tell whether a different account signed in.
        /// </summary>
        void SetLoggedOutValues()
        {
            sysInfo.IsLogged = false;
            sysInfo.OldUserAccount = sysInfo.UserAccount ?? string.Empty;
            sysInfo.UserAccount = string.Empty;
            sysInfo.UserPassword = string.Empty;
            sysInfo.UserSession = string.Empty;
            sysInfo.UserPhotoUrl = string.Empty;

            sysInfo.UserName = StringResources.NoHaIniciadoSesion;
            sysInfo.UserEmail = string.Empty;
            sysInfo.UserPhone = string.Empty;
            sysInfo.UserSucursal = string.Empty;

            sysInfo.Recepciones = "0";
            sysInfo.Disponibles = "0";
            sysInfo.Retenidos = "0";
            sysInfo.Domicilios = "0";


            Settings.IsLogged = false;
        }

        /// <summary>
        /// Copies the feature flags from the first stored Empresa into SysInfo inside one write. It
        /// returns true if any value differed, which SyncDataAsync uses to decide on a menu
        /// rebuild. With no Empresa it returns false and changes nothing.
        /// </summary>
        bool ApplyCompanyOptions()
        {
            bool changed;

            var empresa = db.All<Empresa>().FirstOrDefault();
            if (empresa == null) return false;

            changed = false;

            db.Write(() =>
            {
                if(SysInfo.HasAutobuses != empresa.HasAutobuses)
                {
                    changed = true;
                    SysInfo.HasAutobuses = empresa.HasAutobuses;
                }
                if (SysInfo.HasPointsModule != empresa.HasPointsModule)
                {
                    changed = true;
                    SysInfo.HasPointsModule = empresa.HasPointsModule;
                }

                if (SysInfo.HasPreguntas != empresa.HasPreguntas)
                {
                    changed = true;
                    SysInfo.HasPreguntas = empresa.HasPreguntas;
                }

                if (SysInfo.HasPaymentsModule != empresa.HasPaymentsModule)
                {
                    changed = true;
                    SysInfo.HasPaymentsModule = empresa.HasPaymentsModule;
                }

                if (SysInfo.HasNotifyModule != empresa.HasNotifyModule)
                {
                    changed = true;
                    SysInfo.HasNotifyModule = empresa.HasNotifyModule;
                }

                if (SysInfo.MinDistanceToNotify != empresa.MinDistanceToNotify)
                {
                    changed = true;
                    SysInfo.MinDistanceToNotify = empresa.MinDistanceToNotify;
                }

                if(SysInfo.HasDelivery != empresa.HasDelivery)
                {
                    changed = true;
                    SysInfo.HasDelivery = empresa.HasDelivery;
                }
            });

            return changed;
        }

        /// <summary>
        /// Setting LastCourierSync to 0 makes the next SyncDataAsync call treat itself as forced
        /// (see the check below), then runs the background job registered under the
        /// BackgroundRefreshJob name.
        /// </summary>
        public void ForceRefresh()
        {
            if (isWorking) return;

            Settings.LastCourierSync = DateTimeOffset.MinValue.Ticks;

            ShinyHost.Resolve<IJobManager>().Run(nameof(BackgroundRefreshJob));
        }

        /// <summary>
        /// Starts with the badge's current value, so if the courier stage is skipped or fails, the
        /// finally block writes the same badge back unchanged.
        /// </summary>
        public async Task SyncDataAsync(bool forceRefresh = false)
        {
            if (isWorking) return;

            var badgeCount = notificationManager.Badge;
            var retenidosDiff = 0;

            if (Settings.LastCourierSync == 0)
            {
                forceRefresh = true;
            }

            // Throttle: unforced calls within one minute of the last courier sync return here.
            // Because they return before the try block, the finally block's events and alerts do
            // not run for them.
            if (!forceRefresh && Settings.LastCourierSync > 0 && DateTimeOffset.Now.Subtract(new DateTimeOffset(Settings.LastCourierSync, DateTimeOffset.Now.Offset)).TotalMinutes < 1)
            {
                return;
            }

            try
            {
                isWorking = true;

                // Realm writes in this method are dispatched to the main thread, which keeps them
                // on the UI thread that bindings observe.
                await MainThread.InvokeOnMainThreadAsync(() => db.Write(() => sysInfo.IsFetching = true));

                var data = await syncService.GetJsonDataAsync();

                eventAggregator.GetEvent<DataFetchingChangedEvent>().Publish(true);

                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // Banners are reversed and numbered from 1 before storing. For example, server
                    // order [A, B, C] becomes C=1, B=2, A=3, and GetBanners, which orders by
                    // Orden, then shows C first.
                    var jsonbanners = data["Banner"];
                    var banners = JsonConvert.DeserializeObject<List<Banner>>(jsonbanners);
                    banners.Reverse();
                    var inc = 1;

                    foreach (var item in banners)
                    {
                        item.Orden = inc++;
                    }

                    jsonbanners = JsonConvert.SerializeObject(banners);

                    db.CreateOrUpdateObjectFromJson<Empresa>(data["Empresa"]);                    
                    // Each collection is fully synced from its JSON array with undelete enabled;
                    // Empresa is upserted as a single object instead.
                    db.SyncAllFromJson<Sucursal>(data["Sucursal"], undelete: true);
                    db.SyncAllFromJson<Banner>(jsonbanners, undelete: true);
                    db.SyncAllFromJson<Noticia>(data["Noticia"], undelete: true);
                    db.SyncAllFromJson<Pregunta>(data["Pregunta"], undelete: true);
                    db.SyncAllFromJson<Servicio>(data["Servicio"], undelete: true);
                    db.SyncAllFromJson<Producto>(data["Producto"], undelete: true);
                    
                    // Runs after the Empresa upsert above, so the flags compared are the freshly
                    // downloaded ones.
                    if(ApplyCompanyOptions())
                    {
                        eventAggregator.GetEvent<MenuNeedsRebuildEvent>().Publish();
                    }

                    Settings.LastDataSync = DateTimeOffset.Now.Ticks;
                });

                // Courier data is refreshed only for a logged-in user, and only when forced or
                // when more than a minute has passed since the last courier sync.
                if (Settings.IsLogged && (forceRefresh || DateTimeOffset.Now.Subtract(new DateTimeOffset(Settings.LastCourierSync, DateTimeOffset.Now.Offset)).TotalMinutes > 1))
                {
                    // Logs in again with the stored credentials and keeps the returned session id,
                    // so the shipment request below uses a current session.
                    var loginResult = await syncService.GetSessionAsync(SysInfo.UserAccount, SysInfo.UserPassword);
                    if(loginResult.SessionId != sysInfo.UserSession)
                    {
                        db.Write(() => sysInfo.UserSession = loginResult.SessionId);
                    }            
                     
                    // Every record written in this pass gets a LastUpdate taken after this moment.
                    // The garbage-collection block later removes anything older, meaning records
                    // the server no longer returned.
                    var fetchStartTime = Convert.ToDouble(DateTime.Now.Ticks);

                    var recDtos = await syncService.GetRecepcionesAsync(SysInfo.UserSession);

                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        db.Write(() =>
                        {
                            if (!string.IsNullOrEmpty(loginResult?.Nombre))
                            {
                                // The branch code is updated only when the login result carries a
                                // non-empty Nombre.
                                if (loginResult.Sucursal != SysInfo.UserLocalidad)
                                {
                                    SysInfo.UserLocalidad = loginResult.Sucursal;
                                }
                            }

                            var userSucursal = db.All<Sucursal>().FirstOrDefault(x => x.Codigo == SysInfo.UserLocalidad);
                            if (userSucursal != null)
                            {
                                // Pushes the user's branch to the front of GetSucursales by
                                // setting its Orden to one below the current minimum. For example,
                                // if the minimum is 1, it becomes 0; on the next sync, when it is
                                // already the minimum at 0, it becomes -1.
                                userSucursal.Orden = (db.All<Sucursal>().OrderBy(x => x.Orden).FirstOrDefault()?.Orden ?? 0) - 1;
                            }

                            foreach (var dto in recDtos)
                            {

                                var rec = new Recepcion()
                                {
                                    RecepcionID = dto.RecepcionID,
                                    Contenido = dto.Contenido,
                                    Disponible = dto.Disponible,
                                    EnviadoPor = dto.EnviadoPor,
                                    Estatus = dto.Estatus,
                                    Fecha = dto.Fecha,
                                    CantidadPaquetes = dto.CantidadPaquetes,
                                    Producto = dto.Producto,
                                    Retenido = dto.Retenido,
                                    Suplidor = dto.Suplidor,
                                    TotalNeto = dto.TotalNeto,
                                    TotalPeso = dto.TotalPeso,
                                    TotalVolumen = dto.TotalVolumen,
                                    FotoFacturaUrl = dto.FotoFacturaUrl ?? string.Empty,
                                    FotoPaqueteUrl = dto.FotoPaqueteUrl ?? string.Empty,
                                    FechaHora = dto.FechaHora,
                                    NumeroRastreo = dto.NumeroRastreo,
                                    Progreso = dto.Progreso,
                                    LastUpdate = DateTime.Now.Ticks
                                };

                                // Upserts by primary key, so an existing reception is overwritten
                                // and its LastUpdate is refreshed, which keeps it out of garbage
                                // collection.
                                db.Add<Recepcion>(rec, update: true);


                                foreach (var pdto in dto.Paquetes)
                                {

                                    // The package id is prefixed with the reception id to keep it
                                    // unique across receptions. For example, reception 15 with
                                    // package 2 gives "15-2".
                                    var paquete = new Paquete()
                                    {
                                        Recepcion = rec,
                                        Libras = pdto.Libras,
                                        Mercancia = pdto.Mercancia,
                                        PaqueteID = $"{rec.RecepcionID}-{pdto.PaqueteID}",
                                        Rastreo = pdto.Rastreo,
                                        Status = pdto.Status,
                                        Suplidor = pdto.Suplidor,
                                        UrlTracking = pdto.UrlTracking,
                                        LastUpdate = DateTime.Now.Ticks
                                    };

                                    db.Add(paquete, update: true);

                                    foreach (var histDto in pdto.Historia)
                                    {
                                        // Falls back to Ciudad, then to the empty string, so
                                        // NombreEstatus is never null when ToUpper is called
                                        // below.
                                        if (string.IsNullOrEmpty(histDto.NombreEstatus))
                                        {
                                            histDto.NombreEstatus = histDto.Ciudad;
                                        }

                                        if (string.IsNullOrEmpty(histDto.NombreEstatus))
                                        {
                                            histDto.NombreEstatus = string.Empty;
                                        }

                                        // The key combines package, status name and date. For
                                        // example, "15-2_DISPONIBLE_<fecha>" makes repeated syncs
                                        // of the same event upsert one row. A "DISPONIBLE" status,
                                        // compared case-insensitively through ToUpper, shows the
                                        // user's branch name instead of the reported city.
                                        var hist = new EstatusPaquete()
                                        {
                                            Key = $"{paquete.PaqueteID}_{histDto.NombreEstatus ?? string.Empty}_{histDto.Fecha ?? string.Empty}",
                                            Paquete = paquete,
                                            Recepcion = rec,
                                            Ciudad = histDto.NombreEstatus.ToUpper() == "DISPONIBLE" ? SysInfo.UserSucursal : histDto.Ciudad,
                                            Fecha = histDto.Fecha,
                                            NombreEstatus = histDto.NombreEstatus,
                                            FechaHora = histDto.FechaHora,
                                            LastUpdate = DateTime.Now.Ticks
                                        };

                                        // When FechaHora holds a real date later than the year
                                        // 2000, Fecha is rewritten in a fixed "yyyy.MM.dd|hh:mm
                                        // tt" format with a 12-hour clock.
                                        if (hist.FechaHora.Year > 2000)
                                        {
                                            hist.Fecha = hist.FechaHora.ToString("yyyy.MM.dd|hh:mm tt");
                                        }

                                        // El texto del ampm no se puede sacar por Sort/Orderby en queries, fue necesario pre-calcular.
                                        if (hist.SoloHora.Replace(" ", string.Empty).StartsWith("12"))
                                        {
                                            // A 12 o'clock hour gets "AA_" and every other hour
                                            // gets "ZZ_". Within the same date and AM/PM, for
                                            // example "12:30" and "01:15", the 12 o'clock entry
                                            // therefore sorts first.
                                            hist.SortString = $"{hist.SoloFecha} {hist.AmPm} AA_{hist.SoloHora}";
                                        }
                                        else
                                        {
                                            hist.SortString = $"{hist.SoloFecha} {hist.AmPm} ZZ_{hist.SoloHora}";
                                        }

                                        db.Add(hist, update: true);
                                    }
                                }
                            }

                            //Garbage collection
                            {
                                // This must run after the upsert loop above: anything not
                                // rewritten during this pass still has an older LastUpdate and is
                                // deleted. The same applies to packages and status history.
                                var gcRecepciones = db.All<Recepcion>().Where(r => r.LastUpdate < fetchStartTime);
                                db.RemoveRange(gcRecepciones);

                                var gcPaquetes = db.All<Paquete>().Where(r => r.LastUpdate < fetchStartTime);
                                db.RemoveRange(gcPaquetes);

                                var gcEstatus = db.All<EstatusPaquete>().Where(r => r.LastUpdate < fetchStartTime);
                                db.RemoveRange(gcEstatus);
                            }

                            // Precalcular para evitar consultas constantes en bindings.
                            var sucursal = db.All<Sucursal>().FirstOrDefault(r => r.Codigo == sysInfo.UserLocalidad);
                            // Falls back to the raw branch code when no stored Sucursal matches
                            // it.
                            sysInfo.UserSucursal = sucursal?.Nombre ?? sysInfo.UserLocalidad;
                            sysInfo.LastCourierSync = DateTime.Now.Ticks.ToString();
                            sysInfo.LasCourrierSyncTime = DateTimeOffset.Now;
                            sysInfo.Recepciones = db.All<Recepcion>().Count().ToString();
                            sysInfo.Disponibles = db.All<Recepcion>().Where(r => r.Disponible == true).Count().ToString();
                            // These counts use the same filters as GetDisponibles and
                            // GetDomicilios (Progreso equal to 4), so the cached counters match
                            // those lists.
                            sysInfo.Domicilios = db.All<Recepcion>().Where(r => r.Progreso == 4).Count().ToString();


                            var retenidoCount = db.All<Recepcion>().Where(r => r.Retenido == true).Count();
                            // Compares the new held count with the previously stored one; any
                            // change, up or down, sets the flag. For example, going from "2" to 3
                            // gives 1, and going from 3 to 3 gives 0. A value of 1 triggers the
                            // notice sent in the finally block.
                            retenidosDiff = Convert.ToInt32(sysInfo.Retenidos) == retenidoCount ? 0 : 1;
                            sysInfo.Retenidos = retenidoCount.ToString();
                        });
                    
                        // Badge equals available plus home-delivery receptions. For example, 3
                        // available and 1 delivery gives 4.
                        badgeCount = Convert.ToInt32(sysInfo.Disponibles) + Convert.ToInt32(sysInfo.Domicilios);
                    });
                        
                    // Recorded only after the courier stage completes, so a failed courier fetch
                    // leaves the one-minute throttle open for the next attempt.
                    Settings.LastCourierSync = DateTimeOffset.Now.Ticks;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after any sync that got past the throttle, whether it succeeded or threw:
                // it clears the busy flags, notifies listeners and applies the badge.
                isWorking = false;

                MainThread.BeginInvokeOnMainThread(() => db.Write(() => sysInfo.IsFetching = false));

                eventAggregator.GetEvent<DataFetchingChangedEvent>().Publish(false);
                notificationManager.Badge = badgeCount;

                // If the company record is flagged Deleted, the user sees an alert and the process
                // is then terminated.
                if (GetEmpresa()?.Deleted == true)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Alerta", "Los servicios de esta aplicación no estan disponibles. Favor comunicarse con su sucursal para mas información.", "Aceptar");
                    Process.GetCurrentProcess().Kill();
                }

                if (retenidosDiff > 0)
                {
                    await notificationManager.Send("Aviso", "Tienes paquetes sin factura, favor realizar la post-alerta.");
                }
            }
        }

        public Empresa GetEmpresa()
        {
            return db.All<Empresa>().FirstOrDefault();
        }

        /// <summary>
        /// Each getter returns a live, sorted Realm collection, so bound views update automatically
        /// when a sync writes new data.
        /// </summary>
        public IRealmCollection<Banner> GetBanners()
        {
            return db.All<Banner>().OrderBy(x => x.Orden).AsRealmCollection();
        }

        public IRealmCollection<Noticia> GetNoticias()
        {
            return db.All<Noticia>().OrderByDescending(x => x.Fecha).AsRealmCollection();
        }

        public IRealmCollection<Sucursal> GetSucursales()
        {
            return db.All<Sucursal>().OrderBy(x => x.Orden).AsRealmCollection();
        }

        public IRealmCollection<Pregunta> GetPreguntas()
        {
            return db.All<Pregunta>().OrderBy(x => x.Orden).AsRealmCollection();
        }

        public IRealmCollection<Servicio> GetServicios()
        {
            return db.All<Servicio>().OrderBy(x => x.Orden).AsRealmCollection();
        }

        public IRealmCollection<Producto> GetProductos()
        {
            return db.All<Producto>().OrderBy(x => x.Orden).AsRealmCollection();
        }

        public IRealmCollection<Recepcion> GetRecepciones()
        {
            return db.All<Recepcion>().OrderByDescending(x => x.Fecha).AsRealmCollection();
        }

        public IRealmCollection<Recepcion> GetDisponibles()
        {
            return db.All<Recepcion>().Where(x => x.Disponible == true).OrderByDescending(x => x.Fecha).AsRealmCollection();
        }

        public IRealmCollection<Recepcion> GetDomicilios()
        {
            return db.All<Recepcion>().Where(x => x.Progreso == 4).OrderByDescending(x => x.Fecha).AsRealmCollection();
        }

        public IRealmCollection<Recepcion> GetRetenidos()
        {
            return db.All<Recepcion>().Where(x => x.Retenido == true).OrderByDescending(x => x.Fecha).AsRealmCollection();
        }

        /// <summary>
        /// Only asks the server for a session. Nothing is stored until the caller passes the result
        /// to SetLoggedIn.
        /// </summary>
        public Task<LoginResult> LoginAsync(string cuenta, string clave)
        {
            return syncService.GetSessionAsync(cuenta, clave);
        }

        /// <summary>
        /// Stores the credentials and the profile from the login result. Data cached for a previous
        /// account is dropped, and a refresh is forced when no receptions are cached.
        /// </summary>
        public void SetLoggedIn(string cuenta, string clave, LoginResult result)
        {
            db.Write(() =>
            {
                SysInfo.IsLogged = true;
                SysInfo.UserAccount = cuenta;
                SysInfo.UserPassword = clave;
                SysInfo.UserName = result.Nombre ?? string.Empty;
                SysInfo.UserPhone = result.Telefono ?? string.Empty;
                SysInfo.UserEmail = result.Email ?? string.Empty;
                SysInfo.UserPhotoUrl = result.FotoPerfilUrl ?? string.Empty;
                SysInfo.UserSession = result.SessionId;
                SysInfo.UserLocalidad = result.Sucursal ?? string.Empty;

                // Receptions and packages are cleared when the account differs from the one seen
                // last, so another user's shipments are not shown. Status history is left for
                // garbage collection at the next sync.
                if (SysInfo.OldUserAccount != SysInfo.UserAccount)
                {
                    db.RemoveAll<Recepcion>();
                    db.RemoveAll<Paquete>();
                }

                SysInfo.OldUserAccount = SysInfo.UserAccount;
            });

            Settings.IsLogged = true;

            eventAggregator.GetEvent<LoginChangedEvent>().Publish(true);

            // An empty cache after login, for example on first login or after an account switch,
            // starts an immediate forced refresh.
            if (SysInfo.IsLogged && !db.All<Recepcion>().Any())
            {
                ForceRefresh();
            }
        }

        /// <summary>
        /// UserAccount and the cached shipments are kept, so if the same account logs in again,
        /// SetLoggedIn finds OldUserAccount unchanged and keeps the data.
        /// </summary>
        public void LogOut()
        {
            db.Write(() =>
            {
                SysInfo.IsLogged = false;
                SysInfo.UserPassword = string.Empty;

                SysInfo.UserName = string.Empty;
                SysInfo.UserPhone = string.Empty;
                SysInfo.UserEmail = string.Empty;
                SysInfo.UserPhotoUrl = string.Empty;
                SysInfo.UserSession = string.Empty;
                SysInfo.UserLocalidad = string.Empty;
            });

            Settings.IsLogged = false;

            eventAggregator.GetEvent<LoginChangedEvent>().Publish(false);
        }

        /// <summary>
        /// The remote calls below pass the session token stored by the last login or sync, so they
        /// depend on the user being logged in.
        /// </summary>
        public Task<IEnumerable<TarifaDTO>> CalculaTarifa(double libras, double valorFOB, string producto)
        {
            return syncService.CalculaTarifa(sysInfo.UserSession, libras, valorFOB, producto);
        }

        public Task<IEnumerable<RecepcionDto>> GetHistoria(DateTime desde, DateTime hasta)
        {
            return syncService.GetHistoriaAsync(sysInfo.UserSession, desde, hasta);
        }

        public Task<IEnumerable<PreAlertaDto>> GetPrealertas()
        {
            return syncService.GetPrealertasAsync(SysInfo.UserSession);
        }
        
        /// <summary>
        /// Sends the new photo URL to the server only. The local record keeps the old URL until
        /// SetProfilePicture is called.
        /// </summary>
        public Task UpdateUserProfilePhoto(string photoUrl)
        {            
            var model = new UpdateProfileModel
            {
                EmpresaId = sysInfo.EmpresaID,
                Cuenta = sysInfo.UserAccount,
                PhotoUrl = photoUrl
            };

            return syncService.UpdateProfilePhoto(model);
        }

        /// <summary>
        /// A null URL is stored as an empty string, the same way the other user fields are stored.
        /// </summary>
        public void SetProfilePicture(string profileUrl)
        {
            db.Write(() =>
            {
                SysInfo.UserPhotoUrl = profileUrl ?? string.Empty;
            });
        }

        public Task<IEnumerable<EstadoDto>> GetEstado()
        {
            return syncService.GetEstadoAsync(SysInfo.UserSession);
        }
    }
}
