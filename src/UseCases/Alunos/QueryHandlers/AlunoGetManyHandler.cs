/*
 * Returns one page of students as DTOs. After the account check and a null check on the query, the
 * repository is asked for query.Top entries after skipping query.Skip, and each entity is mapped
 * through the adapter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.CasosDeUso.Authentication;

namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.QueryHandlers;

public class AlunoGetManyHandler : QueryHandler<AlunoQueryGetMany, IEnumerable<AlunoDto>>
{
    private readonly IRepositoryAluno repository;
    private readonly IAccountService account;

    public AlunoGetManyHandler(IRepositoryAluno repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<IEnumerable<AlunoDto>> Handle(AlunoQueryGetMany query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);

        ArgumentNullException.ThrowIfNull(query);

        // Paging is left to the repository. Top and Skip are passed on as given, with no check for
        // zero or negative values.
        var entities = await repository
        .GetManyAsync(query.Top, query.Skip)
        .ConfigureAwait(false);

        // Select is deferred, so DTOs are built only as the caller enumerates them.
        return entities.Select(x => AlunoAdapter.ToDto(x));
    }
}
