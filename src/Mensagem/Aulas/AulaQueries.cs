/*
 * Queries for lessons: all, one by id, a page of Top after Skip, or one teacher's.
 */
namespace Solribex.Cursos.Mensagem.Aulas;

public sealed record AulaQueryGetAll;
public sealed record AulaQueryGetByID(int Id);
public sealed record AulaQueryGetMany(int Top, int Skip);
public sealed record AulaQueryGetByProfessor(int IdProfessor);
