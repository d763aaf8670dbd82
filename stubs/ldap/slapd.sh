#!/usr/bin/env bash
# Stands in for: the Active Directory domain controller the directory lookups ask. Runs Debian's
# slapd (packages slapd, ldap-utils) on 127.0.0.1 with a free port, with ad.schema and data.ldif.
#   slapd.sh start   loads the data, starts slapd, prints EXCHANGERULES_DIRECTORY=LDAP://127.0.0.1:PORT/DC=example,DC=com
#                    and writes that line to $EXCHANGERULES_LDAP_DIR/directory.env
#   slapd.sh stop    stops the slapd it started, by its pid
set -euo pipefail
stubs="$(cd "$(dirname "$0")" && pwd)"
dir="${EXCHANGERULES_LDAP_DIR:-${TMPDIR:-/tmp}/exchangerules-ldap}"
slapd=/usr/sbin/slapd

stop() {
  if [ -f "$dir/slapd.pid" ]; then
    pid=$(cat "$dir/slapd.pid")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    rm -f "$dir/slapd.pid" "$dir/directory.env"
  fi
}

case "${1:-}" in
  start)
    stop
    rm -rf "$dir/db"
    mkdir -p "$dir/db"
    sed -e "s|@DIR@|$dir|g" -e "s|@STUBS@|$stubs|g" "$stubs/slapd.conf" > "$dir/slapd.conf"
    "$slapd" -T add -f "$dir/slapd.conf" -l "$stubs/data.ldif" -q
    for _ in $(seq 20); do
      port=$((20000 + RANDOM % 20000))
      if "$slapd" -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/" 2>/dev/null; then
        for _ in $(seq 50); do
          ldapsearch -x -H "ldap://127.0.0.1:$port/" -b "DC=example,DC=com" -s base dn >/dev/null 2>&1 && break
          sleep 0.1
        done
        echo "EXCHANGERULES_DIRECTORY=LDAP://127.0.0.1:$port/DC=example,DC=com" | tee "$dir/directory.env"
        exit 0
      fi
    done
    echo "slapd did not start" >&2
    exit 1
    ;;
  stop)
    stop
    ;;
  *)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
