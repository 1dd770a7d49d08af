/*
 * Returns every student as a DTO for a caller who passes the account check. The repository is read
 * without paging, and each entity is mapped through the adapter.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.QueryHandlers;
internal sealed class AlunoGetAllHandler : QueryHandler<AlunoQueryGetAll, IEnumerable<AlunoDto>>
{
    private readonly IRepositoryAluno repository;
    private readonly IAccountService account;
    

    public AlunoGetAllHandler(IRepositoryAluno repository, IAccountService account)
    {
        this.repository = repository;
        this.account = account;
    }

    public async Task<IEnumerable<AlunoDto>> Handle(AlunoQueryGetAll query, CancellationToken cancellationToken)
    {
        // Runs before the repository is touched. Nothing in this handler catches exceptions, so
        // anything thrown here or by the repository reaches the caller.
        Autorizacao.ValidateUser(account);

        var entities = await repository
        .GetManyAsync()
        .ConfigureAwait(false);

        // Select is deferred, so each DTO is built only when the caller enumerates the result.
        return entities.Select(x => AlunoAdapter.ToDto(x));
    }
}
