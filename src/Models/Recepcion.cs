/*
 * Stores one received shipment as a Realm object and derives display values from it. When Progreso
 * is above zero it sets the status text, sort keys, icon and the shipped and local flags;
 * otherwise these fall back to Disponible and to keywords in the free-text Estatus. Paquetes and
 * Historia are backlinks listing the Paquete and EstatusPaquete objects whose Recepcion points
 * here. Setting Selected opens its own write transaction, so the object must already be managed by
 * a Realm.
 */
using System;
using System.Linq;
using Realms;
using Newtonsoft.Json;
using Syncfusion.Data;
using System.Globalization;

namespace lanvaNix.Models
{
    public class Recepcion : RealmObject
    {
        [PrimaryKey]
        public string RecepcionID { get; set; }

        public string Fecha { get; set; }

        public string Producto { get; set; }

        public string Suplidor { get; set; }

        public int CantidadPaquetes { get; set; }

        public string Contenido { get; set; }

        public string EnviadoPor { get; set; }

        public string TotalPeso { get; set; }

        public string TotalVolumen { get; set; }

        public string TotalNeto { get; set; }

        public string Estatus { get; set; }

        public bool Retenido { get; set; }
        public bool Disponible { get; set; }
        /// <summary>
        /// The "A_" prefix marks available and "Z_" unavailable, so an ascending sort lists
        /// available items first and then groups them by status text. For example, Progreso 2 with
        /// Disponible false gives "Z_En Transito".
        /// </summary>
        public string EstatusSort => HasProgressInfo ? Disponible ? "A_" + EstatusProgress : "Z_" + EstatusProgress :  Disponible ?"A_"+Estatus :"Z_"+Estatus;
        /// <summary>
        /// Maps Progreso 4, 3, 2 and 1 to "A" through "D", so higher progress sorts first. Zero,
        /// negative values and anything above 4 give "Z".
        /// </summary>
        public string ProgressSort
        {
            get
            {
                if(Progreso == 4)
                {
                    return "A";
                }
                else if(Progreso == 3)
                {
                    return "B";
                }
                else if (Progreso == 2)
                {
                    return "C";
                }
                else if (Progreso == 1)
                {
                    return "D";
                }
                else
                {
                    return "Z";
                }
            }
        }
        /// <summary>
        /// When Progreso is zero or below, the raw Estatus is returned. Any positive value other
        /// than 2, 3 or 4, such as 1 or 5, gives "Recibido".
        /// </summary>
        public string EstatusProgress
        {
            get
            {
                if (!HasProgressInfo)
                    return Estatus;
                else if (Progreso == 4)
                {
                    return "Domicilio Solicitado";
                }
                else if (Progreso == 3)
                {
                    return "Disponible";
                }
                else if (Progreso == 2)
                {
                    return "En Transito";
                }
                else
                {
                    return "Recibido";
                }
            }
        }

        /// <summary>
        /// This branches the same way as EstatusProgress. Without progress info, the icon depends
        /// only on Disponible: a check mark when it is true and a clock when it is false.
        /// </summary>
        public string ProgressIcon
        {
            get
            {
                if (!HasProgressInfo)
                    return EstaDisponible ? Helpers.Icon.FACheck : Helpers.Icon.FAClockO;
                else if (Progreso == 4)
                {
                    return Helpers.Icon.FAHome;
                }
                else if (Progreso == 3)
                {
                    return Helpers.Icon.FACheck;
                }
                else if (Progreso == 2)
                {
                    return "\uF072";
                }
                else
                {
                    return "\uF275";
                }
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Wraps IsSelected in a Realm write, so bindings can toggle selection without opening a
        /// transaction themselves.
        /// </summary>
        public bool Selected
        {
            get => IsSelected;
            set
            {
                this.Realm.Write(() =>
                {
                    IsSelected = value;
                });
              

            }
        }

        public double LastUpdate { get; set; }


        [Backlink(nameof(Paquete.Recepcion))]
        public IQueryable<Paquete> Paquetes { get; } 
        [Backlink(nameof(EstatusPaquete.Recepcion))]
        public IQueryable<EstatusPaquete> Historia { get; }


        /// <summary>
        /// Every ".jpg" in the URL is replaced, so "x/foto.jpg" becomes "x/foto_small.jpg". An
        /// empty or null URL yields an empty string.
        /// </summary>
        public string FotoPaqueteSmallUrl => string.IsNullOrEmpty(FotoPaqueteUrl) ? string.Empty : FotoPaqueteUrl.Replace(".jpg", "_small.jpg");
        public string FotoPaqueteUrl { get; set; }


        public string FotoFacturaUrl { get; set; }

        
        public bool NoDisponible => !Disponible;


        /// <summary>
        /// Strips both dots and commas and divides by 100, so TotalNeto is read as having two
        /// decimal digits. For example, "1,234.50" becomes 123450 and then 1234.5. Text that does
        /// not parse yields 0.
        /// </summary>
        [Ignored]
        public double ValorNeto
        {
            get
            {
                double neto = 0;
                var valorstr = TotalNeto.Replace(".", "").Replace(",", "");
                double.TryParse(valorstr, out neto);
                return neto / 100;
            }
        }

        [Ignored]
        public string ValorNetoStr
        {
            get
            {
                //get display value
                return "$" + ValorNeto.ToString("#,##0.00",
                    // get culture for formatting
                    CultureInfo.CreateSpecificCulture("en-US"));
            }
        }

        public bool EstaRecibido
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Uses progress info when present and is true from Progreso 2 upward. Otherwise the
        /// negated AND reduces to an OR: it is true if Estatus contains EMPACADO or EMBARCADO, or
        /// EstaLocal holds, or Disponible is true.
        /// </summary>
        public bool EstaEmbarcado
        {
            get
            {
                return HasProgressInfo ? Progreso >= 2 : !(!Estatus.ToUpper().Contains("EMPACADO") && !Estatus.ToUpper().Contains("EMBARCADO") && !EstaLocal) ||  EstaDisponible;
            }
        }

        /// <summary>
        /// Reads Fecha as yyyy-MM-dd and takes positions 8–9 as the day. A Fecha shorter than 10
        /// characters throws.
        /// </summary>
        public string Dia
        {
            get
            {
                return Fecha.Substring(8, 2);
            }
        }

        /// <summary>
        /// Builds "MM/yy" from positions 5–6 and 2–3 of Fecha.
        /// </summary>
        public string Mes
        {
            get
            {
                return Fecha.Substring(5, 2) + "/" + Fecha.Substring(2, 2);
            }
        }

        /// <summary>
        /// Uses progress info when present and is true from Progreso 3 upward. Otherwise it is true
        /// if Estatus contains any of the listed keywords, ignoring case, or if Disponible is true.
        /// </summary>
        public bool EstaLocal
        {
            get
            {
                return HasProgressInfo ? Progreso >= 3 : !(!Estatus.ToUpper().Contains("DISPONIBLE") && !Estatus.ToUpper().Contains("TRANSFERIDO") && !Estatus.ToUpper().Contains("(TRANSFERENCIA)") && !Estatus.ToUpper().Contains("ADUANA") && !Estatus.ToUpper().Contains("TRANSITO") && !Estatus.ToUpper().Contains("RECIBIDO AILA") && !Estatus.ToUpper().Contains("ALMACEN SDQ") && !Estatus.ToUpper().Contains("ALMACEN STI")) || EstaDisponible;
            }
        }

        public bool EstaDisponible
        {
            get
            {
                return Disponible;
            }
        }

        public bool HasFoto => !string.IsNullOrEmpty(FotoPaqueteUrl);

        public DateTimeOffset FechaHora { get; set; }


        public int Progreso { get; set; }

        public string NumeroRastreo { get; set; }
        /// <summary>
        /// Progreso defaults to 0, so a record that never received a progress value falls back to
        /// reading the Estatus text.
        /// </summary>
        public bool HasProgressInfo => Progreso > 0;
    }
}
