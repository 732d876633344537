/*
 * Unit checks on model objects built directly, with no phone host or backend. They cover the
 * status sort keys, progress labels, location flags and parsed value of Recepcion; the package
 * visibility flags of SystemInfo; the Realm JSON sync helpers; and the menu color converter. The
 * Realm test opens a store in a new temporary folder, so each run starts empty.
 */
using System.Globalization;
using lanvaNix.Helpers;
using lanvaNix.Models;
using Newtonsoft.Json;
using Realms;
using Xamarin.Forms;
using Xunit;

namespace lanvaNix.Tests;

/// <summary>The rules the package lists, counters and syncs rest on.</summary>
public class ModelRulesTests
{
    [Fact]
    public void RecepcionStatusFollowsProgressOrStatusText()
    {
        // The "X" status matches no named status, so the last two objects exercise only the
        // progress-based branch.
        var enMiami = new Recepcion { Estatus = "RECIBIDO MIAMI" };
        var enAduana = new Recepcion { Estatus = "EN ADUANA" };
        var disponible = new Recepcion { Estatus = "DISPONIBLE", Disponible = true };
        var enCamino = new Recepcion { Estatus = "X", Progreso = 2 };
        var domicilio = new Recepcion { Estatus = "X", Progreso = 4, Disponible = false };

        // Available packages get an "A_" prefix and all others "Z_", so an ordinal sort puts
        // available ones first. An unknown status with progress 2 sorts as "Z_En Transito".
        Assert.Equal("Z_RECIBIDO MIAMI", enMiami.EstatusSort);
        Assert.Equal("A_DISPONIBLE", disponible.EstatusSort);
        Assert.Equal("Z_En Transito", enCamino.EstatusSort);
        // Progress 4 with Disponible false reads as a requested delivery and sorts under "A".
        Assert.Equal("Domicilio Solicitado", domicilio.EstatusProgress);
        Assert.Equal("A", domicilio.ProgressSort);
        // RECIBIDO MIAMI counts as neither shipped nor local, EN ADUANA counts as both, and
        // progress 2 counts as shipped but not local.
        Assert.False(enMiami.EstaEmbarcado);
        Assert.False(enMiami.EstaLocal);
        Assert.True(enAduana.EstaLocal);
        Assert.True(enAduana.EstaEmbarcado);
        Assert.True(enCamino.EstaEmbarcado);
        Assert.False(enCamino.EstaLocal);
    }

    [Fact]
    public void RecepcionValueReadsTheTextWithTwoDecimals()
    {
        // The text "1,234.56" with a thousands comma parses to 1234.56 and formats back with a
        // dollar sign. Text that does not parse gives 0 instead of throwing.
        var recepcion = new Recepcion { TotalNeto = "1,234.56" };
        Assert.Equal(1234.56, recepcion.ValorNeto, 2);
        Assert.Equal("$1,234.56", recepcion.ValorNetoStr);
        Assert.Equal(0, new Recepcion { TotalNeto = "n/d" }.ValorNeto);
    }

    [Fact]
    public void SystemInfoShowsPackagesOnlyWhenSignedInAndNotFetching()
    {
        // With only Domicilios above zero and HasDelivery set, the general flag stays false while
        // the delivery flag is true.
        var info = new SystemInfo { IsLogged = true, Recepciones = "0", Disponibles = "0", Retenidos = "0", Domicilios = "2", HasDelivery = true };
        Assert.False(info.HasPaquetes);
        Assert.True(info.HasPaquetesConDelivery);
        Assert.False(info.HasPaquetesSinDelivery);

        info.Recepciones = "3";
        info.HasDelivery = false;
        Assert.True(info.HasPaquetes);
        Assert.True(info.HasPaquetesSinDelivery);

        // A fetch in progress hides packages even when counts are non-zero, and signing out hides
        // them too.
        info.IsFetching = true;
        Assert.False(info.HasPaquetes);
        info.IsFetching = false;
        info.IsLogged = false;
        Assert.False(info.HasPaquetesSinDelivery);
        Assert.Equal("Nunca!", info.LastCourierSyncString);
    }

    [Fact]
    public void SyncAllFromJsonMakesTheLocalSetTheJsonSet()
    {
        var folder = Directory.CreateTempSubdirectory("lanvaNix-realm-").FullName;
        var realm = Realm.GetInstance(new RealmConfiguration(Path.Combine(folder, "rules.realm")));
        // Each item becomes an object whose RegistroID and Titulo both take the id, plus its
        // Deleted flag.
        string Json(params (string Id, bool Deleted)[] items) =>
            JsonConvert.SerializeObject(items.Select(i => new { RegistroID = i.Id, Titulo = i.Id, i.Deleted }));

        realm.SyncAllFromJson<Pregunta>(Json(("a", false), ("b", false), ("c", false)), undelete: false);
        // The second sync drops "b" because it is absent, drops "c" because it is marked deleted,
        // and adds "d", leaving a and d.
        realm.SyncAllFromJson<Pregunta>(Json(("a", false), ("c", true), ("d", false)), undelete: false);
        Assert.Equal(new[] { "a", "d" }, realm.All<Pregunta>().Select(p => p.RegistroID).OrderBy(x => x));

        // With undelete set, the deleted "c" is kept and stored with Deleted false, while "d", now
        // absent, is removed.
        realm.SyncAllFromJson<Pregunta>(Json(("a", false), ("c", true)), undelete: true);
        Assert.Equal(new[] { "a", "c" }, realm.All<Pregunta>().Select(p => p.RegistroID).OrderBy(x => x));
        Assert.False(realm.All<Pregunta>().Single(p => p.RegistroID == "c").Deleted);

        // Two objects with the same RegistroID update one record, and the last write wins.
        realm.CreateOrUpdateObjectFromJson<Empresa>("{\"RegistroID\":\"e\",\"Nombre\":\"Uno\"}");
        realm.CreateOrUpdateObjectFromJson<Empresa>("{\"RegistroID\":\"e\",\"Nombre\":\"Dos\"}");
        Assert.Equal("Dos", realm.All<Empresa>().Single().Nombre);
    }

    [Fact]
    public void MenuColorsReadTheirBoundValue()
    {
        var culture = CultureInfo.InvariantCulture;
        var menuColor = new MenuItemToColorConverter();
        // A true value maps to the accent color and false maps to light gray.
        Assert.Equal(Color.FromHex("#f03661"), menuColor.Convert(true, typeof(Color), null, culture));
        Assert.Equal(Color.LightGray, menuColor.Convert(false, typeof(Color), null, culture));
    }
}
