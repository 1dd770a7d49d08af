/*
 * Queries for every student, one by id, or a page of Top after Skip.
 */
namespace Solribex.Cursos.Mensagem.Alunos;

public sealed record AlunoQueryGetAll;
public sealed record AlunoQueryGetByID(int Id);
public sealed record AlunoQueryGetMany(int Top, int Skip);
