/*
 * Exposes the current user and whether that user is authenticated; the command handlers pass it to
 * Autorizacao.ValidateUser.
 */
namespace Solribex.Cursos.CasosDeUso.Authentication;

public interface IAccountService
{
    User User { get; }
    bool IsAuthenticated { get; }
}
