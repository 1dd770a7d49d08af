/*
 * Queries for every teacher, one by id, or a page of Top after Skip.
 */
namespace Solribex.Cursos.Mensagem.Professores;

public sealed record ProfessorQueryGetAll;
public sealed record ProfessorQueryGetByID(int Id);
public sealed record ProfessorQueryGetMany(int Top, int Skip);
