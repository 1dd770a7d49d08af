/*
 * Returns every lesson as a DTO after the account check, with no paging. There is no catch, so
 * exceptions from the check or the repository reach the caller.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.QueryHandlers;
internal sealed class AulaGetAllHandler : QueryHandler<AulaQueryGetAll, IEnumerable<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;

    public AulaGetAllHandler(IRepositoryAula repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<IEnumerable<AulaDto>> Handle(AulaQueryGetAll query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);
        // GetManyAsync is called with no arguments, unlike the paged handler, which passes Top and
        // Skip.
        var entities = await repository.GetManyAsync().ConfigureAwait(false);
        // Select is deferred, so DTOs are built only when the caller enumerates them.
        return entities.Select(x => AulaAdapter.ToDto(x));
    }
}
