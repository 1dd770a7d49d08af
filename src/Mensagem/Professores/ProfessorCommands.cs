/*
 * The commands that create, replace or delete a teacher.
 */
namespace Solribex.Cursos.Mensagem.Professores;

public sealed record ProfessorCommandCreate(ProfessorDto Dto);
public sealed record ProfessorCommandUpdate(ProfessorDto Dto);
public sealed record ProfessorCommandDelete(int Id);
