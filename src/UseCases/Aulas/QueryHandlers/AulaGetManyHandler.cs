/*
 * Returns one page of lessons as DTOs. It runs the account check and a null check on the query,
 * then passes Top and Skip through to the repository.
 */
using System;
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

public class AulaGetManyHandler : QueryHandler<AulaQueryGetMany, IEnumerable<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;

    public AulaGetManyHandler(IRepositoryAula repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<IEnumerable<AulaDto>> Handle(AulaQueryGetMany query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);

        ArgumentNullException.ThrowIfNull(query);

        // Top and Skip are passed on unchecked, so the repository alone decides what zero or
        // negative values return.
        var entities = await repository
        .GetManyAsync(query.Top, query.Skip)
        .ConfigureAwait(false);

        // Select is deferred, so each DTO is built only when the caller enumerates the result.
        return entities.Select(x => AulaAdapter.ToDto(x));
    }
}
