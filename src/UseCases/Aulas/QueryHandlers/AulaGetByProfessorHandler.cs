/*
 * Lists the lessons of one teacher. After the account check and a null check on the query, the
 * repository filters by query.IdProfessor, and each lesson is mapped to a DTO.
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

public class AulaGetByProfessorHandler : QueryHandler<AulaQueryGetByProfessor, IEnumerable<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;
    public AulaGetByProfessorHandler(IRepositoryAula repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<IEnumerable<AulaDto>> Handle(AulaQueryGetByProfessor query, CancellationToken cancellationToken)
    {
        Autorizacao.ValidateUser(account);

        ArgumentNullException.ThrowIfNull(query);

        // The teacher id is passed on as given. Unlike the create handler, this handler makes no
        // check for zero or negative ids.
        var entities = await repository.GetByProfessorAsync(query.IdProfessor).ConfigureAwait(false);
        // Select is deferred, so DTOs are built as the caller enumerates them.
        return entities.Select(x => AulaAdapter.ToDto(x));
    }
}
