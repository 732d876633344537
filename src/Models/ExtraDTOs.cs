/*
 * Plain data objects for a company's content: banners, news, questions, services, branches and
 * users, each extending BaseDTO. Each one names its company by an Empresa string rather than
 * holding an Empresa object. None of them does more than hold values.
 */
using System;

namespace lanvaNix.Models
{
    public class BannerDTO : BaseDTO
    {
        public BannerDTO()
        {
        }

        public string Empresa { get; set; }

        public string ImagenId { get; set; }

        public string Descripcion { get; set; }

        public string Url { get; set; }
    }

    public class NoticiaDTO : BaseDTO
    {
        public NoticiaDTO()
        {
        }

        public string Empresa { get; set; }

        /// <summary>
        /// Fecha is a DateTimeOffset, so it keeps the offset along with the moment, unlike the text
        /// dates in the web service objects.
        /// </summary>
        public DateTimeOffset Fecha { get; set; }

        public string Titulo { get; set; }

        public string Resumen { get; set; }

        public string Contenido { get; set; }

        public string Url { get; set; }
    }

    public class PreguntaDTO : BaseDTO
    {
        public PreguntaDTO()
        {
        }

        public string Empresa { get; set; }

        public string Titulo { get; set; }

        public string Resumen { get; set; }

        public string Url { get; set; }
        /// <summary>
        /// Orden is a double, so it can hold a fractional position such as 1.5.
        /// </summary>
        public double Orden { get; set; }
    }

    public class ServicioDTO : BaseDTO
    {
        public ServicioDTO()
        {
        }

        public string Empresa { get; set; }

        public string Titulo { get; set; }

        public string Resumen { get; set; }

        public string Url { get; set; }
        public double Orden { get; set; }
    }

    public class SucursalDTO : BaseDTO
    {
        public SucursalDTO()
        {
        }

        public string Empresa { get; set; }

        public string Nombre { get; set; }

        public string Codigo { get; set; }

        public string Direccion { get; set; }

        public string Ciudad { get; set; }

        public string Pais { get; set; }

        public string Horario { get; set; }

        public string TelefonoOficina { get; set; }

        public string TelefonoVentas { get; set; }

        public string Email { get; set; }

        public string ImagenId { get; set; }

        /// <summary>
        /// Latitud and Longitud are doubles with no range check, so any value is kept as given,
        /// including 0 when unset.
        /// </summary>
        public double Latitud { get; set; }

        public double Longitud { get; set; }
        public double Orden { get; set; }
    }

    public class UsuarioDTO : BaseDTO
    {
        public UsuarioDTO()
        {
        }

        public string Empresa { get; set; }

        public string Cuenta { get; set; }

        public string Nombre { get; set; }

        public DateTimeOffset LastLogin { get; set; }
    }
}
