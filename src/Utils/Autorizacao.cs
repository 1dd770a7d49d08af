/*
 * Provides the authorization check used by the handlers. It throws UnauthorizedAccessException,
 * which the command handlers catch and the query handlers let propagate.
 */
using Solribex.Cursos.CasosDeUso.Authentication;

namespace Solribex.Cursos.CasosDeUso.Utils;

internal static class Autorizacao
{
	internal static void ValidateUser(
		IAccountService account, string? requiredProfile = null)
	{
		if (!account.IsAuthenticated)
			throw new UnauthorizedAccessException("Usuário não autenticado.");

		// When a profile is required, a null User yields null, which never equals it, so the call
		// is rejected.
		if (requiredProfile is not null && account.User?.Perfil != requiredProfile)
			throw new UnauthorizedAccessException(
				$"Esta operação somente está autorizada a Usuários com Perfil '{requiredProfile}'.");
	}
}
