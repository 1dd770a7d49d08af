/*
 * Queries for contracts: all, one by id, a page of Top after Skip, or those of a student, a
 * teacher or the pair, optionally only those running on a given date.
 */
namespace Solribex.Cursos.Mensagem.Contratos;

public sealed record ContratoQueryGetAll;
public sealed record ContratoQueryGetByID(int Id);
public sealed record ContratoQueryGetMany(int Top, int Skip);

// A VigenteEm left empty reads the contracts of every date.
public sealed record ContratoQueryGetByAluno(int IdAluno, DateTime? VigenteEm = null);
public sealed record ContratoQueryGetByProfessor(int IdProfessor, DateTime? VigenteEm = null);
public sealed record ContratoQueryGetByAlunoProfessor(int IdAluno, int IdProfessor, DateTime? VigenteEm = null);
