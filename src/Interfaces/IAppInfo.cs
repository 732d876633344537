/*
 * Per-company app configuration contract. It provides identifiers, App Center keys for each
 * platform, resource names for the logo, carnet and login images, feature switches, the login
 * system version and the store URLs.
 */
namespace lanvaNix.Interfaces
{
	public interface IAppInfo
	{
		string EmpresaID { get; }
		string Nombre { get; }

		string MetricsID { get; }

		string AppCenterKey_iOS { get; }

		string AppCenterKey_Android { get; }

		string LogoResourceName { get; }
		string CarnetResourceName { get; }
		string LoginImageResourceName { get; }

		bool ShowEstadoDeCuenta { get; }

		bool UseAdvancedPayment { get; }

		int LoginSystemVersion { get; }

		string AppStoreUrl { get; }

		string PlayStoreUrl { get; }
	}
}
