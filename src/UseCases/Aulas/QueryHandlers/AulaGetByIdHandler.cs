/*
 * Fetches one lesson by the query's Id after the account check and a null check on the query. It
 * returns the mapped DTO, or null when no lesson is stored under that Id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.QueryHandlers;

public class AulaGetByIdHandler : QueryHandler<AulaQueryGetByID, AulaDto>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;
    public AulaGetByIdHandler(IRepositoryAula repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<AulaDto?> Handle(AulaQueryGetByID query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);

        // Without this check, a null query would fail on query.Id below with a
        // NullReferenceException instead.
        ArgumentNullException.ThrowIfNull(query);

        var entity = await repository.GetByIDAsync(query.Id).ConfigureAwait(false);
        // A missing lesson gives a null DTO, not an exception.
        return entity == null ? null : AulaAdapter.ToDto(entity);
    }
}
