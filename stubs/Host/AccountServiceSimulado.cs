// Stand-in for the sign-in service that the host program hands in: it holds one User, signed in
// or not, and signs in no one by itself.
using Solribex.Cursos.CasosDeUso.Authentication;

namespace Solribex.Cursos.Host;

public sealed class AccountServiceSimulado : IAccountService
{
    public User User { get; set; } = null!;
    public bool IsAuthenticated { get; set; }
}
