/*
 * Looks up one student by the query's Id after the account check and a null check on the query. It
 * returns the entity mapped to a DTO, or null when the repository finds nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;

namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.QueryHandlers;

public class AlunoGetByIdHandler : QueryHandler<AlunoQueryGetByID, AlunoDto>
{
    private readonly IRepositoryAluno repository;
    private readonly IAccountService account;
    public AlunoGetByIdHandler(IRepositoryAluno repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<AlunoDto?> Handle(AlunoQueryGetByID query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);

        // Without this check, a null query would fail on query.Id below with a
        // NullReferenceException instead.
        ArgumentNullException.ThrowIfNull(query);

        var entity = await repository.GetByIDAsync(query.Id).ConfigureAwait(false);
        // A missing student gives a null DTO, not an exception, so callers must handle null.
        return entity == null ? null : AlunoAdapter.ToDto(entity);
    }
}
